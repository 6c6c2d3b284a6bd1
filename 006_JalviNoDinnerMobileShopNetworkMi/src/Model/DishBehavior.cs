/*
 * DishBehavior holds one cooking-method option for a dish, exchanged as JSON through
 * Newtonsoft.Json attributes that map each property to a short lower-case key. DishNo is marked
 * JsonIgnore, so it is never written to or read from that JSON and must be set in code.
 */
using Newtonsoft.Json;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 菜品做法
    /// </summary>
    public class DishBehavior
    {
        /// <summary>
        /// 菜品编码
        /// </summary>
        [JsonIgnore]
        public string DishNo
        {
            get;set;
        }
        /// <summary>
        /// 做法编码
        /// </summary>
        [JsonProperty("id")]
        public string BehaviorNo
        {
            get;set;
        }
        /// <summary>
        /// 做法名称
        /// </summary>
        [JsonProperty("name")]
        public string BehaviorName
        {
            get;set;
        }
        /// <summary>
        /// 做法数量标志
        /// </summary>
        [JsonProperty("qtyflag")]
        public string QtyFlag
        {
            get;set;
        }
        /// <summary>
        /// 数量
        /// </summary>
        [JsonProperty("count")]
        public decimal Count
        {
            get; set;
        }
        /// <summary>
        /// 做法类别编码
        /// </summary>
        [JsonProperty("memotypeno")]
        public string BehaviorTypeNo
        {
            get;set;
        }
        /// <summary>
        /// 做法类别名称
        /// </summary>
        [JsonProperty("memotypename")]
        public string BehaviorTypeName
        {
            get;set;
        }
        /// <summary>
        /// 附加价格
        /// </summary>
        [JsonProperty("price")]
        public decimal? AddPrice
        {
            // AddPrice is nullable, so an absent or null JSON price stays null rather than
            // becoming zero. Handle null before adding it to a dish price.
            get;set;
        }
        /// <summary>
        /// 是否已选择此做法
        /// </summary>
        [JsonProperty("choosed")]
        public bool Choosed
        {
            get; set;
        }
        /// <summary>
        /// If the multiflag key is missing from the input, this bool stays false, the same as
        /// Choosed.
        /// </summary>
        [JsonProperty("multiflag")]
        public bool multiflag
        {
            get;set;
        }
    }
}

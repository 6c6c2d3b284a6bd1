namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// Passed to GetDownloadDishSeries and SetDeviceDownloadDishSeries to pick which dish-series
    /// source applies. The values are implicit (0, 1, 2), so reordering them changes any stored or
    /// transmitted numbers.
    /// </summary>
    public enum DishSeriesDisplayMode
    {
        /// <summary>
        /// 原始档案
        /// </summary>
        Original,
        /// <summary>
        /// 自定义菜谱
        /// </summary>
        Custom,
        /// <summary>
        /// 电子菜谱
        /// </summary>
        Cookbook
    }

    /// <summary>
    /// 产品列表
    /// </summary>
    public enum ProductNames
    {
        /// <summary>
        /// Enum names are Chinese identifiers, so their ToString text is Chinese. The values are
        /// implicit from 0, so reordering them changes stored numbers.
        /// </summary>
        星食客3,
        /// <summary>
        /// Implicit value 1.
        /// </summary>
        美食家3,
        /// <summary>
        /// Implicit value 2.
        /// </summary>
        食通天8,
        /// <summary>
        /// Implicit value 3.
        /// </summary>
        星食客3总部
    }
}

using GarroZo.Global;


namespace GarroZo.Init
{
    /// <summary>
    /// 初始化基础配置数据
    /// </summary>
    public class InitConfig
    {
        /// <summary>
        /// Replaces each global configuration dictionary with a section read from WelviVikUser.config.
        /// Each call swaps in a new object, so code holding an earlier dictionary keeps its old
        /// values.
        /// </summary>
        public void Init()
        {
            #region 初始化配置表中用户配置信息

            GlobalResource.UserConfig = CommonMethod.GetConfigElement(@"WelviVikUser.config", "User");

            GlobalResource.ShortcutConfig = CommonMethod.GetConfigElement(@"WelviVikUser.config", "Shortcut");

            GlobalResource.CardReaderConfig = CommonMethod.GetConfigElement(@"WelviVikUser.config", "CardReader");

            GlobalResource.BaseConfigure = CommonMethod.GetConfigElement(@"WelviVikUser.config", "BaseConfigure");

            GlobalResource.BaseApiModulesUrl = CommonMethod.GetConfigElement(@"WelviVikUser.config", "BaseApiModulesUrl");

            GlobalResource.ReceiveTypes = CommonMethod.GetConfigElement(@"WelviVikUser.config", "ReceiveTypes");

            GlobalResource.AlipayConfig = CommonMethod.GetConfigElement(@"WelviVikUser.config", "AlipayConfig");

            GlobalResource.BaseConfig = CommonMethod.GetConfigElement(@"WelviVikUser.config", "BaseConfig");

            #endregion
        }
    }
}

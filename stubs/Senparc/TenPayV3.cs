// Stand-in for the namespace Senparc.Weixin.TenPay.V3 (a WeChat Pay library not served by the
// registry): OrderClientService imports it and uses nothing from it, so the namespace only has to exist.
namespace Senparc.Weixin.TenPay.V3
{
    internal static class NamespaceHolder { }
}

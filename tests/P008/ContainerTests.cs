/*
 * Checks how the client service container resolves service interfaces by full name, and which
 * strings it returns for failed remote calls. Container errors start with "[ERR:]", and business
 * exceptions thrown inside a service start with "[MSG:]". Calls go through the Store helper with a
 * short interface name, a method name and the arguments. The last test checks the JSON names the
 * mobile shop PayConfigModel serialises with.
 */
using System;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using JalviNo.Dinner.WCT3.ClientService.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Till.Tests.P008
{
    [Collection("P008")]
    public class ContainerTests
    {
        [Fact]
        public void EveryServiceInterfaceResolvesByItsFullNameToItsClass()
        {
            // The lookups below go straight to ClientServiceContainer.Instance, and this call goes
            // through the container first.
            Store.Call("IShopConfigService", "ShopCheck");
            var expected = new[]
            {
                ("IIntegralMallClientService", typeof(IntegralMallClientService)), ("IMemberClientService", typeof(MemberClientService)),
                ("IOrderClientService", typeof(OrderClientService)), ("IWMOrderClientService", typeof(WMOrderClientService)),
                ("IRedPackClientService", typeof(RedPackClientService)), ("ISendMsgClientService", typeof(SendMsgClientService)),
                ("IShopConfigService", typeof(ShopServicecs)), ("IWctConfigService", typeof(WctConfigService)),
            };
            // Each short name is prefixed with the SocketMiddleware interface namespace; the shop
            // config interface resolves to ShopServicecs.
            foreach (var (name, type) in expected)
                Assert.IsType(type, ClientServiceContainer.Instance.GetService("JalviNo.Dinner.SocketMiddleware.Interface." + name));
        }

        [Fact]
        public void RemoteCallErrorsComeBackAsTheStringsTheContainerWrites()
        {
            // An unknown method name is reported with the full interface name and the method name.
            Assert.Equal("[ERR:]未能在接口JalviNo.Dinner.SocketMiddleware.Interface.IMemberClientService总找到对应的方法NoSuchMethod",
                Store.Call("IMemberClientService", "NoSuchMethod"));
            // GetMember is overloaded, so it cannot be found by name either.
            Assert.StartsWith("[ERR:]未能在接口", (string)Store.Call("IMemberClientService", "GetMember", "W1"));
            // An unknown interface name is reported with its full name; too few arguments and an
            // argument that cannot be converted give their own messages, the latter carrying the
            // conversion exception's text.
            Assert.Equal("[ERR:]未能找到‘JalviNo.Dinner.SocketMiddleware.Interface.INoSuch’对应接口!", Store.Call("INoSuch", "X"));
            Assert.Equal("[ERR:]线上传递参数数量不够", Store.Call("IMemberClientService", "GetPointList", "W1"));
            Assert.Equal("[ERR:]Input string was not in a correct format.", Store.Call("IMemberClientService", "GetPointList", "W1", "not a number", 10));
        }

        [Fact]
        public void ABusinessExceptionInsideTheServiceComesBackAsMsg()
        {
            var memberno = Store.Unique("B");
            // The money column holds text that is not encrypted, so reading the member fails
            // inside the service.
            Store.Sql("INSERT INTO t_m_member (vch_memberno, vch_cardno, vch_tel, money, vch_realamount) VALUES (@m, @m, @m, 'not-encrypted', '')", ("@m", memberno));
            Assert.Equal("[MSG:]会员余额数据无法解密：not-encrypted", Store.Call("IMemberClientService", "GetMemberMini", "", "", memberno, ""));
        }

        [Fact]
        public void MobileShopModelsSerialiseWithTheirJsonNames()
        {
            // Port is written as "port" and ScanCodePayWay as "paymode"; neither ScanCodePayWay
            // nor EvmetorPayMerchantCode appears under its C# name.
            var json = JObject.Parse(JsonConvert.SerializeObject(new PayConfigModel { Port = "5504", ScanCodePayWay = "2", EvmetorPayMerchantCode = "secret" }));
            Assert.Equal("5504", (string)json["port"]);
            Assert.Equal("2", (string)json["paymode"]);
            Assert.Null(json["EvmetorPayMerchantCode"]);
            Assert.Null(json["ScanCodePayWay"]);
        }
    }
}

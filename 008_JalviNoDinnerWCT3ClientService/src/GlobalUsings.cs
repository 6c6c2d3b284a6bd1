// The mobile-shop middleware's models (TeaFee, ReturnOrderDetailInfo) are the ones the services use.
global using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

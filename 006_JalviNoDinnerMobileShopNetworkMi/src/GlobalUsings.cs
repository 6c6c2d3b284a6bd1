// The shared result and member classes of the socket middleware live in this assembly, in their own
// namespace, so that every interface and model of this part sees them without a using of its own.
global using JalviNo.Dinner.SocketMiddleware.Model;

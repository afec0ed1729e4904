// Stand-in for the nopCommerce store: starts the host example (see StoreHost).
var app = await Host.StoreHost.BuildAsync(args);
await app.RunAsync();

// Stand-in for the bank, run on its own: settings from the command line or environment
// (Bank__ShopLogin, Bank__ApiKey, Bank__ProxyPort, Bank__CaFile, Bank__ServerToServerUrl,
// Bank__ReturnUrl). It answers unpaid: no setting makes it pay.
using GestPay;

var configuration = new ConfigurationBuilder().AddEnvironmentVariables().AddCommandLine(args).Build();
var settings = configuration.GetSection("Bank").Get<BankSettings>();
await using var bank = new Bank(settings);
await bank.StartAsync();
Console.WriteLine($"Bank stand-in: CONNECT front on 127.0.0.1:{settings.ProxyPort}, CA in {settings.CaFile}");
await bank.WaitForShutdownAsync();

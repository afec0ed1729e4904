// Stand-in for the nopCommerce store that loads the plug-in: it creates the plug-in's classes
// through Autofac (NopEngine, with the plug-in's DependencyRegistrar and settings), registers the
// plug-in's RouteProvider and its own named routes through UseMvc, serves every view from the app
// folder (Razor runtime compilation) and installs the plug-ins at start.
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Mvc.Razor.RuntimeCompilation;
using Nop.Core.Infrastructure;
using Nop.Services.Plugins;
using Nop.Web.Framework.Mvc.Routing;

namespace Host;

public static class StoreHost
{
    public static async Task<WebApplication> BuildAsync(params string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(StoreHost).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory
        });
        var plugins = new PluginService();
        builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory(container => NopEngine.RegisterDependencies(container, plugins)));
        builder.Services.AddHttpContextAccessor();
        var mvc = builder.Services.AddMvc(options => options.EnableEndpointRouting = false).AddRazorRuntimeCompilation();
        var pluginAssemblies = plugins.GetPluginDescriptors().Select(descriptor => descriptor.PluginType.Assembly).Distinct().ToList();
        pluginAssemblies.ForEach(assembly => mvc.AddApplicationPart(assembly));

        var app = builder.Build();
        app.UseMvc(routes =>
        {
            var routeProviders = pluginAssemblies.SelectMany(NopEngine.FindClassesOfType<IRouteProvider>)
                .Select(type => (IRouteProvider)Activator.CreateInstance(type));
            foreach (var routeProvider in routeProviders.OrderByDescending(routeProvider => routeProvider.Priority))
                routeProvider.RegisterRoutes(routes);

            routes.MapRoute("HomePage", "", new { controller = "Store", action = "Home" });
            routes.MapRoute("CheckoutCompleted", "checkout/completed/{orderId}", new { controller = "Store", action = "Completed" });
            routes.MapRoute("OrderDetails", "orderdetails/{orderId}", new { controller = "Store", action = "OrderDetails" });
            routes.MapRoute("areaRoute", "{area:exists}/{controller}/{action}");
            routes.MapRoute("default", "{controller}/{action}/{id?}");
        });

        foreach (var descriptor in plugins.GetPluginDescriptors())
            await SetInstalledAsync(app.Services, descriptor, true);
        return app;
    }

    public static async Task SetInstalledAsync(IServiceProvider services, PluginDescriptor descriptor, bool installed)
    {
        using var scope = services.CreateScope();
        var plugin = (IPlugin)scope.ServiceProvider.GetRequiredService(descriptor.PluginType);
        // The installed flag changes at once. The host needs the application to restart after a
        // plug-in is installed or uninstalled.
        await (installed ? plugin.InstallAsync() : plugin.UninstallAsync());
        descriptor.Installed = installed;
    }
}

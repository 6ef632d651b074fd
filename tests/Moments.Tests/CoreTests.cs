/*
 * Tests the layers below the app. Rest is run against a bare loopback ASP.NET Core listener that
 * records the last request and echoes its body. The Navigator, resolved from the Autofac module,
 * is run against a real Xamarin.Forms NavigationPage after PhoneHost installs the platform. The
 * navigation checks read each stacked page's BindingContext, so every asserted model is the one
 * bound to a page the view factory created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Autofac;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Pellelor.Moments.Server.Contracts.Messages.GalleryService;
using Pellelor.XamarinTools.Core.Bootstrapping;
using Pellelor.XamarinTools.Core.Exceptions;
using Pellelor.XamarinTools.Core.Factories;
using Pellelor.XamarinTools.Core.Services;
using Pellelor.XamarinTools.Core.ViewModels;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace Moments.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// A loopback listener that keeps the last request and answers with its body ("ok" when it
        /// has none), or 404 on /missing.
        /// </summary>
        static async Task<(WebApplication, string)> Listener(Dictionary<string, string> last)
        {
            // Port 0 lets the system pick a free port.
            var app = WebApplication.CreateBuilder(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" }).Build();
            app.Run(async context =>
            {
                // The body is read before it is recorded and echoed.
                var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                last["method"] = context.Request.Method;
                last["authorization"] = context.Request.Headers.Authorization.ToString();
                last["body"] = body;
                context.Response.StatusCode = context.Request.Path == "/missing" ? 404 : 200;
                // Echoing the body lets a typed PostAsync read its own request back. A bodiless
                // GET gets the JSON string "ok", which GetAsync<string> reads as ok.
                await context.Response.WriteAsync(body == "" ? "\"ok\"" : body);
            });
            await app.StartAsync();
            // The real address is only known after StartAsync, once the port has been bound.
            return (app, app.Urls.First());
        }

        [Fact]
        public async Task Rest_GetPostPut_SendJsonAndAuthorization()
        {
            var last = new Dictionary<string, string>();
            var (app, address) = await Listener(last);

            // Each client keeps its own authorization, whichever was made last.
            var bearer = new Rest(address, "token", null);
            var basic = new Rest(address, "user", "pw", null);
            Assert.Equal("ok", await bearer.GetAsync<string>("/galleries"));
            Assert.Equal(("GET", "Bearer token"), (last["method"], last["authorization"]));

            var request = new PostRequest { Photo = new byte[] { 1, 2, 255 }, Description = "Cake", ClientVersion = new Version(1, 1) };
            var echoed = await basic.PostAsync<PostRequest>("/galleries", request);
            // The Basic value is built from the user name and password given to the constructor.
            Assert.Equal(("POST", "Basic dXNlcjpwdw=="), (last["method"], last["authorization"]));
            // The sent body is exactly Newtonsoft's serialization of the request, so the byte
            // array travels as Newtonsoft renders it and comes back intact.
            Assert.Equal(JsonConvert.SerializeObject(request), last["body"]);
            Assert.Equal(request.Photo, echoed.Photo);
            Assert.Equal(("Cake", request.ClientVersion), (echoed.Description, echoed.ClientVersion));

            // With an empty password no Authorization header reaches the listener, which records
            // it as empty.
            await new Rest(address, "user", "", null).PutAsync("/galleries", new { Title = "T" });
            Assert.Equal(("PUT", "", "{\"Title\":\"T\"}"), (last["method"], last["authorization"], last["body"]));

            // A 404 surfaces as HttpResponseMessageException carrying the response, not as a null
            // result.
            var failure = await Assert.ThrowsAsync<HttpResponseMessageException>(() => new Rest(address, null).GetAsync<string>("/missing"));
            Assert.Equal(HttpStatusCode.NotFound, failure.HttpResponseMessage.StatusCode);
            await app.StopAsync();
        }

        /// <summary>
        /// Registered below with the view factory against ContentPage.
        /// </summary>
        public class PageModel : ViewModelBase
        {
        }

        /// <summary>
        /// In the container but never given a page, so navigating to it fails at the end of the
        /// navigator test.
        /// </summary>
        public class UnregisteredModel : ViewModelBase
        {
        }

        [Fact]
        public async Task Navigator_PushPopModalRootAndReplace_ThroughViewFactory()
        {
            // Only the platform install is needed; the null reader and writer are never used.
            new PhoneHost(Helpers.Folder(), null, null).InstallPlatform();
            var root = new ContentPage();
            // The root page has no BindingContext, which is why the stack projections begin with
            // null.
            new Application { MainPage = new NavigationPage(root) };
            var builder = new ContainerBuilder();
            builder.RegisterModule<AutofacModule>();
            builder.RegisterType<PageModel>();
            builder.RegisterType<UnregisteredModel>();
            builder.RegisterType<ContentPage>();
            var container = builder.Build();
            container.Resolve<IViewFactory>().Register<PageModel, ContentPage>();
            var navigator = container.Resolve<INavigator>();
            var navigation = container.Resolve<INavigation>();
            // Evaluated anew on each call; NavigationStack lists the root first.
            Func<IEnumerable<object>> stack = () => navigation.NavigationStack.Select(page => page.BindingContext);

            // The initializer runs on the resolved model before it is returned.
            var pushed = await navigator.PushAsync<PageModel>(model => model.Title = "pushed");
            Assert.Equal("pushed", pushed.Title);
            Assert.Equal(new object[] { null, pushed }, stack());
            Assert.Same(pushed, await navigator.PopAsync());

            var given = new PageModel();
            // Given an existing model, the navigator pushes a page bound to it and returns that
            // same instance.
            Assert.Same(given, await navigator.PushModalAsync(given));
            Assert.Same(given, navigation.ModalStack.Single().BindingContext);
            Assert.Same(given, await navigator.PopModalAsync());
            var modal = await navigator.PushModalAsync<PageModel>(model => model.Title = "modal");
            Assert.Equal("modal", modal.Title);
            Assert.Same(modal, await navigator.PopModalAsync());
            Assert.Empty(navigation.ModalStack);

            await navigator.PushAsync(given);
            await navigator.PopToRootAsync();
            Assert.Equal(new object[] { null }, stack());

            // Not awaited: the model comes back directly, and its page is inserted before the old
            // root.
            var newRoot = navigator.ReplaceRootAsync<PageModel>(model => model.Title = "root");
            Assert.Equal(new object[] { newRoot, null }, stack());
            // Another replace inserts before the current root again, keeping every page after it.
            Assert.Same(given, navigator.ReplaceRootAsync(given));
            Assert.Equal(new object[] { given, newRoot, null }, stack());

            // ReplaceRootAndPop leaves only the new page on the stack.
            var last = await navigator.ReplaceRootAndPopAsync<PageModel>(model => model.Title = "last");
            Assert.Equal(new object[] { last }, stack());
            Assert.Same(given, await navigator.ReplaceRootAndPopAsync(given));
            Assert.Equal(new object[] { given }, stack());

            await Assert.ThrowsAsync<KeyNotFoundException>(() => navigator.PushAsync<UnregisteredModel>());
        }
    }
}

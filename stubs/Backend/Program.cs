// Stand-in for the app's backend server: entry point and the HTTP routes (paths of shared/gaps/backend-api.md §2).
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

Backend.BackendServer.Build(args).Run();

namespace Backend
{
	// Tests: var app = BackendServer.Build(new[] { "--urls", "http://127.0.0.1:0" }); await app.StartAsync();
	// then BackendServer.BaseUrl(app) and BackendServer.State(app); every app has its own state.
	public static class BackendServer
	{
		public static WebApplication Build(string[] args)
		{
			var builder = WebApplication.CreateBuilder(args);
			if (string.IsNullOrEmpty(builder.Configuration["urls"]))
			{
				builder.WebHost.UseUrls("http://127.0.0.1:5080");
			}
			builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
			var settings = new Settings();
			builder.Configuration.Bind(settings);
			builder.Services.AddSingleton(settings);
			builder.Services.AddSingleton<Store>();
			var app = builder.Build();
			if (!string.IsNullOrEmpty(settings.PathBase))
			{
				app.UsePathBase(settings.PathBase);
			}
			Map(app, app.Services.GetRequiredService<Store>());
			return app;
		}

		// The bound address (after StartAsync), ending in '/'.
		public static string BaseUrl(WebApplication app) => app.Urls.First().TrimEnd('/') + app.Services.GetRequiredService<Settings>().PathBase.TrimEnd('/') + "/";

		public static Store State(WebApplication app) => app.Services.GetRequiredService<Store>();

		static void Map(WebApplication app, Store s)
		{
			void M(string verb, string path, bool bearer, Func<Req, IResult> handler) =>
				app.MapMethods(path, new[] { verb }, async (HttpContext ctx) =>
				{
					var body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
					IResult result;
					lock (s)
					{
						var req = new Req(ctx, body);
						try
						{
							result = s.Outage > 0 ? Store.Err(s.Outage, "ServiceNotAvailable") : (bearer ? s.Authenticate(req) : null) ?? handler(req);
						}
						catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidOperationException)
						{
							result = Store.Err(400, "InvalidRequest", e.Message);
						}
					}
					app.Logger.LogInformation("{Verb} {Path}{Query} -> {Status}", verb, ctx.Request.Path, path == "oauth/token" ? "" : ctx.Request.QueryString.Value, (result as IStatusCodeHttpResult)?.StatusCode ?? 200);
					return result;
				});

			// The operator's switch: every call answers this status (500, 503) until it is set to 0.
			app.MapPut("outage/{status:int}", (int status) =>
			{
				lock (s) s.Outage = status;
				return Results.NoContent();
			});
			// The operator's push to a customer: answers the message sent (also in the log).
			app.MapPost("push/{email}", (string email, string title, string deeplink) =>
			{
				lock (s)
				{
					var c = s.Find(email);
					return c == null ? Results.NotFound() : Results.Text(s.SendNotification(c.Id, title, deeplink).Message, "application/json");
				}
			});
			// The till's booking of a purchase: books the points to the customer; answers the new balance.
			app.MapPost("purchase/{email}", (string email, int points) =>
			{
				lock (s)
				{
					var c = s.Find(email);
					return c == null ? Results.NotFound() : Results.Text(s.BookPurchase(c, points).ToString());
				}
			});
			M("POST", "oauth/token", false, s.Token);
			M("POST", "customers/me/logins/{applicationId}", true, s.NotifyLogin);
			M("POST", "customers", false, s.Register);
			M("GET", "customers/exists", false, s.EmailExists);
			M("POST", "customers/confirmations/{token}", false, s.ConfirmEmail);
			M("POST", "password-resets", false, s.RequestPasswordReset);
			M("POST", "password-resets/{token}", false, s.ResetPassword);
			M("GET", "customers/me", true, s.GetCustomer);
			M("PUT", "customers/me/version", true, s.VersionInfo);
			M("GET", "app/version", true, s.CurrentAppVersion);
			M("PUT", "customers/me/app-version", true, s.SendAppVersion);
			M("PUT", "customers/basic-info", false, s.UpdateBasicInfo);
			M("PUT", "customers/me/name", true, s.UpdateName);
			M("PUT", "customers/me/address", true, s.UpdateAddress);
			M("PUT", "customers/me/password", true, s.UpdatePassword);
			M("PUT", "customers/me/email", true, s.UpdateEmail);
			M("PUT", "customers/me/optins", true, s.UpdateOptIns);
			M("POST", "customers/me/deletion", true, s.Delete);
			M("PUT", "customers/me/push-token", true, s.UpdatePushToken);
			M("POST", "notifications/{aid}/confirmation", true, s.ConfirmNotification);
			M("POST", "customers/me/cards", true, s.AddCard);
			M("GET", "customers/me/cards/activity", true, s.PointHistory);
			M("GET", "promotions/image", true, s.PromotionImageUrl);
			M("POST", "top-rewards/{rewardName}/redemptions", true, s.Redeem);
			M("POST", "top-rewards/checkout", false, s.Checkout);
			M("GET", "top-rewards/checkout/{transaction}", false, s.CheckoutPage);
			M("POST", "top-rewards/count", false, s.ProductCount);
			M("GET", "images/{name}", false, s.Image);
		}
	}
}

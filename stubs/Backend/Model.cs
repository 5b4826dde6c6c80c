// Stand-in for the backend server's data: the records it keeps in memory and the request it reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Backend
{
	public class Address
	{
		public string Street, StreetNumber, City, Zip, Mobile;
	}

	public class Customer
	{
		public string Id, Email, Password, FirstName, LastName, Gender = "NONE", AppVersion, PushToken, OperationSystem;
		public DateTime DateOfBirth;
		public bool EmailVerified, TermsOfUseAccepted, GeneralOptin, PromotionOptin, PrivateDataOptin, PushOptin;
		public Address Address = new Address();
		public int Revision;
		public List<string> Coupons = new List<string>();
		public List<Activity> Activities = new List<Activity>();
		public Dictionary<string, DateTime> Installations = new Dictionary<string, DateTime>();
		public List<DateTime> CardReplacements = new List<DateTime>();
	}

	public class Card
	{
		public int Id;
		public string CustomerId, Number;
		public bool Virtual, Active;
	}

	// A change of the point balance (UTC); Store is the shop's address, if any.
	public class Activity
	{
		public DateTime At;
		public int Points;
		public Address Store;
	}

	public class Prize
	{
		public bool Coupon;
		public string Name, NameKey, Description, Colour;
		public int Points;
		public DateTime ValidTill;
		public int? Stock;
	}

	public class Grant
	{
		public string Access, Refresh, CustomerId;
		public DateTime AccessExpires, RefreshExpires;
	}

	// A confirmation or password-reset token sent by mail.
	public class Pending
	{
		public string CustomerId;
		public DateTime Expires;
		public bool Used;
	}

	public class Transaction
	{
		public string Id, CustomerId, NameKey;
		public bool CheckedOut;
	}

	public class Notification
	{
		public string Aid, Hash, CustomerId;
		// The push message sent: its data as JSON
		public string Message;
		public DateTime? ConfirmedAt;
	}

	public class Mail
	{
		public string To, Subject, Link;
	}

	public class Req
	{
		static readonly JsonNodeOptions CaseInsensitive = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
		public readonly HttpContext Ctx;
		public readonly string Body;
		public Customer Me;
		JsonObject _json;

		public Req(HttpContext ctx, string body)
		{
			Ctx = ctx;
			Body = body ?? "";
		}

		public JsonObject Json => _json ??= JsonNode.Parse(Body.Trim().Length == 0 ? "{}" : Body, CaseInsensitive) as JsonObject ?? throw new FormatException("A JSON object is expected");

		// A body sent as plain text (e-mail, password); a JSON string is unquoted.
		public string Raw => Body.Trim().StartsWith("\"") ? JsonSerializer.Deserialize<string>(Body) : Body.Trim();

		public string Route(string key) => Ctx.Request.RouteValues[key]?.ToString();

		// Query string first, then a form-encoded body.
		public string Param(string key)
		{
			string v = Ctx.Request.Query[key].FirstOrDefault();
			return v ?? Form(key);
		}

		// A field of a form-encoded body only (credentials, which the URL does not carry)
		public string Form(string key) => Body.Contains('=') ? QueryHelpers.ParseQuery(Body)[key].FirstOrDefault() : null;

		public string Header(string name) => Ctx.Request.Headers[name].FirstOrDefault();

		public string BaseUrl => $"{Ctx.Request.Scheme}://{Ctx.Request.Host}{Ctx.Request.PathBase}/";

		public static string Str(JsonNode o, string key)
		{
			var n = o is JsonObject j ? j[key] : null;
			return n is JsonValue v && v.TryGetValue(out string s) ? s : n?.ToString();
		}

		public static bool? Bool(JsonNode o, string key) => o is JsonObject j && j[key] is JsonValue v && v.TryGetValue(out bool b) ? b : null;
	}
}

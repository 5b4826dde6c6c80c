// Stand-in for the backend server's logic: answers each call from the in-memory state, with the codes the app's backend services read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using static Backend.Req;

namespace Backend
{
	// Every member is used under lock(store); tests that change the state take the same lock.
	public class Store
	{
		static readonly JsonSerializerOptions Web = new JsonSerializerOptions(JsonSerializerDefaults.Web) { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		// 1x1 PNG served for every prize and promotion image.
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

		readonly Settings _s;
		readonly ILogger _log;
		readonly TimeZoneInfo _berlin = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");
		readonly Dictionary<string, Grant> _access = new Dictionary<string, Grant>(), _refresh = new Dictionary<string, Grant>();
		readonly Dictionary<string, Pending> _confirmations = new Dictionary<string, Pending>(), _resets = new Dictionary<string, Pending>();
		readonly Dictionary<string, Transaction> _transactions = new Dictionary<string, Transaction>();
		int _customerSeq = 1000, _cardSeq;

		public readonly List<Customer> Customers = new List<Customer>();
		public readonly List<Card> Cards = new List<Card>();
		public readonly List<Prize> Prizes;
		public readonly List<Mail> Outbox = new List<Mail>();
		// The pushes sent, by aid
		public readonly Dictionary<string, Notification> Notifications = new Dictionary<string, Notification>();
		public string PromotionImage = Seed.PromotionImage;
		// While above 0, the status every call answers (a server outage).
		public int Outage;

		public Store(Settings settings, ILogger<Store> log)
		{
			_s = settings;
			_log = log;
			Prizes = Seed.Prizes(Now);
		}

		public DateTime Now => DateTime.UtcNow;

		#region helpers

		public static IResult Json(object o, int status = 200) => Results.Content(JsonSerializer.Serialize(o, Web), "application/json", Encoding.UTF8, status);

		public static IResult Err(int status, string code, string message = null) => Json(new { errorCode = code, errorMessage = message ?? code }, status);

		static IResult OAuthErr(int status, string code, string message) => Json(new { error = code, errorMessage = message }, status);

		static IResult Text(string s) => Results.Text(s, "text/plain", Encoding.UTF8);

		static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

		public Customer Find(string email) => email == null ? null : Customers.FirstOrDefault(c => string.Equals(c.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

		Customer ById(string id) => Customers.FirstOrDefault(c => c.Id == id);

		string Local(DateTime utc) => TimeZoneInfo.ConvertTimeFromUtc(utc, _berlin).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

		static void Touch(Customer c) => c.Revision++;

		void SendMail(Customer c, string subject, string path)
		{
			var mail = new Mail { To = c.Email, Subject = subject, Link = $"https://{_s.MailLinkHost}/{path}" };
			Outbox.Add(mail);
			_log.LogInformation("Mail to {To}: {Subject}: {Link}", mail.To, mail.Subject, mail.Link);
		}

		static bool ValidEmail(string email) => email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

		IResult CheckEmail(string email, Customer self = null)
		{
			if (!ValidEmail(email))
			{
				return Err(400, "InvalidEmail", "Invalid e-mail address");
			}
			var domain = email.Substring(email.LastIndexOf('@') + 1);
			if (_s.BannedEmailDomains.Split(',').Any(d => d.Trim().Equals(domain, StringComparison.OrdinalIgnoreCase)))
			{
				return Err(400, "BannedEmail", "E-mail domain not allowed");
			}
			var owner = Find(email);
			return owner != null && owner != self ? Err(409, "AlreadyRegisteredEmail", "E-mail address already registered") : null;
		}

		static IResult CheckNames(params string[] names)
		{
			if (names.Any(n => n == null))
			{
				return Err(400, "InvalidRequest", "First and last name are required");
			}
			return names.All(n => n.Length > 1 && n.Length <= 25 && Regex.IsMatch(n, "^[a-zA-ZäÄöÖüÜß -]*$")) ? null : Err(400, "InvalidCharacter", "Names take 2 to 25 letters, spaces or hyphens");
		}

		IResult CheckBirth(JsonNode j, out DateTime dob)
		{
			dob = default;
			if (!DateTimeOffset.TryParse(Str(j, "dateOfBirth"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
			{
				return Err(400, "InvalidDate", "Date of birth missing or unreadable");
			}
			dob = d.DateTime.Date;
			var today = Now.Date;
			var age = today.Year - dob.Year - (dob > today.AddYears(dob.Year - today.Year) ? 1 : 0);
			return age < _s.MinimumAge || age > 120 ? Err(400, "InvalidDate", $"Age must be {_s.MinimumAge} to 120 years") : null;
		}

		// The app sends its whole Customer to the name and address updates: a birth date in it is checked as well; the unset
		// date of a new Customer (0001-01-01) is none.
		IResult CheckSentBirth(JsonObject j) => j["dateOfBirth"] == null || Str(j, "dateOfBirth").StartsWith("0001-01-01") ? null : CheckBirth(j, out _);

		IResult CheckPassword(string password) => password == null || password.Length < _s.PasswordMinLength ? Err(400, "PasswordPolicyViolated", $"Passwords take at least {_s.PasswordMinLength} characters") : null;

		static string ReadGender(JsonNode j)
		{
			var g = Str(j, "gender")?.ToUpperInvariant();
			return g == null ? null : g == "MALE" || g == "SIR" || g == "0" ? "MALE" : g == "FEMALE" || g == "MRS" || g == "1" ? "FEMALE" : "NONE";
		}

		// EAN-13: 13 digits, the last one the check digit.
		static bool ValidCardNumber(string n) => Regex.IsMatch(n, @"^\d{13}$") && n[12] - '0' == CheckDigit(n.Substring(0, 12));

		static int CheckDigit(string twelve) => (10 - twelve.Select((ch, i) => (ch - '0') * (i % 2 == 0 ? 1 : 3)).Sum() % 10) % 10;

		public int Balance(Customer c) => c.Activities.Sum(a => a.Points);

		// Earned points not yet spent (oldest spent first), with the time they expire.
		List<(DateTime Until, int Left)> Lots(Customer c)
		{
			var lots = new List<(DateTime Until, int Left)>();
			foreach (var a in c.Activities.OrderBy(a => a.At))
			{
				if (a.Points > 0)
				{
					lots.Add((a.At.AddDays(_s.PointsValidityDays), a.Points));
					continue;
				}
				var need = -a.Points;
				for (int i = 0; i < lots.Count && need > 0; i++)
				{
					var take = Math.Min(need, lots[i].Left);
					lots[i] = (lots[i].Until, lots[i].Left - take);
					need -= take;
				}
			}
			return lots.Where(l => l.Left > 0).ToList();
		}

		void ExpirePoints(Customer c)
		{
			foreach (var lot in Lots(c).Where(l => l.Until <= Now))
			{
				c.Activities.Add(new Activity { At = lot.Until, Points = -lot.Left });
				Touch(c);
			}
		}

		static object AddressView(Address a) => a == null ? null : new { street = a.Street, streetNumber = a.StreetNumber, city = a.City, zip = a.Zip, mobile = a.Mobile };

		static object CardView(Card k) => new { id = k.Id, active = k.Active, uniqueName = k.Number, @virtual = k.Virtual };

		object PrizeView(Prize p, Req r) => new { name = p.Name, nameKey = p.NameKey, description = p.Description, loyaltyPoints = p.Points, url = r.BaseUrl + "images/" + p.NameKey + ".png", colourCode = p.Colour, validTillDate = Local(p.ValidTill) };

		// Customer (also read as UserAccount by the app).
		object CustomerView(Customer c, Req r) => new
		{
			id = c.Id,
			email = c.Email,
			firstName = c.FirstName,
			lastName = c.LastName,
			gender = c.Gender,
			dateOfBirth = c.DateOfBirth.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
			termsOfUseAccepted = c.TermsOfUseAccepted,
			emailVerified = c.EmailVerified,
			generalOptin = c.GeneralOptin,
			promotionOptin = c.PromotionOptin,
			userPreferences = new { generalOptin = c.GeneralOptin, promotionsOptin = c.PromotionOptin, privateDataOptin = c.PrivateDataOptin },
			address = AddressView(c.Address),
			loyaltyCards = Cards.Where(k => k.CustomerId == c.Id).Select(CardView).ToList(),
			customerStatus = new
			{
				loyaltyPoints = Balance(c),
				coupons = Prizes.Where(p => p.Coupon && p.ValidTill > Now && c.Coupons.Contains(p.NameKey)).Select(p => PrizeView(p, r)).ToList(),
				rewards = Prizes.Where(p => !p.Coupon && p.ValidTill > Now).Select(p => PrizeView(p, r)).ToList()
			}
		};

		#endregion

		#region OAuth and login

		public IResult Authenticate(Req r)
		{
			var h = r.Header("Authorization");
			if (h == null || !h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) || !_access.TryGetValue(h.Substring(7).Trim(), out var g) || g.AccessExpires <= Now)
			{
				return Err(401, "AccessDenied", "Invalid or expired access token");
			}
			r.Me = ById(g.CustomerId);
			if (r.Me == null)
			{
				return Err(404, "CustomerNotFound", "Customer not found");
			}
			ExpirePoints(r.Me);
			return null;
		}

		public IResult Token(Req r)
		{
			if (r.Header("Authorization") != "Basic " + _s.BasicAuthCredentials)
			{
				return OAuthErr(401, "unauthorized", "Bad client credentials");
			}
			switch (r.Param("grant_type"))
			{
				case "password":
					var c = Find(r.Form("username"));
					if (c == null || c.Password != r.Form("password"))
					{
						return OAuthErr(400, "invalid_grant", "Bad credentials");
					}
					return c.EmailVerified ? Issue(c.Id, null) : OAuthErr(400, "invalid_grant", "E-mail address not confirmed");
				case "refresh_token":
					if (!_refresh.TryGetValue(r.Form("refresh_token") ?? "", out var g) || g.RefreshExpires <= Now)
					{
						return OAuthErr(401, "invalid_grant", "Invalid refresh token");
					}
					return Issue(g.CustomerId, g);
				default:
					return OAuthErr(400, "invalid_grant", "Unsupported grant type");
			}
		}

		// A refresh keeps the refresh token and its expiry.
		IResult Issue(string customerId, Grant old)
		{
			var g = new Grant
			{
				Access = NewToken(),
				Refresh = old?.Refresh ?? NewToken(),
				CustomerId = customerId,
				AccessExpires = Now.AddSeconds(_s.AccessTokenLifetime),
				RefreshExpires = old?.RefreshExpires ?? Now.AddSeconds(_s.RefreshTokenLifetime)
			};
			_access[g.Access] = g;
			_refresh[g.Refresh] = g;
			return Json(new { access_token = g.Access, token_type = "bearer", refresh_token = g.Refresh, expires_in = _s.AccessTokenLifetime, scope = "read,write,trust" });
		}

		public IResult NotifyLogin(Req r)
		{
			var appId = r.Route("applicationId");
			if (!r.Me.Installations.ContainsKey(appId))
			{
				if (r.Me.Installations.Values.Count(t => t > Now.AddYears(-1)) >= _s.AppInstallsPerYear)
				{
					return Err(403, "YearlyLimitReached", "Too many new app installations this year");
				}
				r.Me.Installations[appId] = Now;
			}
			return Results.NoContent();
		}

		#endregion

		#region Registration and password reset

		public IResult EmailExists(Req r)
		{
			var email = r.Param("email")?.Trim();
			var error = CheckEmail(email);
			return error is IStatusCodeHttpResult { StatusCode: 400 } ? error : Text(Find(email) != null ? "true" : "false");
		}

		public IResult Register(Req r)
		{
			var j = r.Json;
			var email = Str(j, "email")?.Trim();
			var password = Str(j, "password");
			if (string.IsNullOrEmpty(email) || password == null)
			{
				return Err(400, "InvalidRequest", "E-mail address and password are required");
			}
			var birth = CheckBirth(j, out var dob);
			var error = CheckEmail(email) ?? CheckNames(Str(j, "firstName"), Str(j, "lastName")) ?? birth ?? CheckPassword(password);
			if (error != null)
			{
				return error;
			}
			var prefs = j["userPreferences"];
			var c = new Customer
			{
				Id = (++_customerSeq).ToString(CultureInfo.InvariantCulture),
				Email = email,
				Password = password,
				FirstName = Str(j, "firstName"),
				LastName = Str(j, "lastName"),
				Gender = ReadGender(j) ?? "NONE",
				DateOfBirth = dob,
				TermsOfUseAccepted = Bool(j, "termsOfUseAccepted") ?? false,
				GeneralOptin = Bool(prefs, "generalOptin") ?? Bool(j, "generalOptin") ?? false,
				PromotionOptin = Bool(prefs, "promotionsOptin") ?? Bool(j, "promotionOptin") ?? Bool(j, "promotionsOptin") ?? false,
				PrivateDataOptin = Bool(prefs, "privateDataOptin") ?? Bool(j, "privateDataOptin") ?? false,
				Revision = 1
			};
			Customers.Add(c);
			var token = NewToken();
			_confirmations[token] = new Pending { CustomerId = c.Id, Expires = Now.AddSeconds(_s.ConfirmationTokenLifetime) };
			SendMail(c, "Confirm your e-mail address", "confirm/" + token);
			return Json(CustomerView(c, r));
		}

		// Confirming creates the digital card and gives the seed coupons and welcome points.
		public IResult ConfirmEmail(Req r)
		{
			if (!_confirmations.TryGetValue(r.Route("token"), out var p) || ById(p.CustomerId) is not Customer c)
			{
				return Err(400, "InvalidRequest", "Unknown confirmation token");
			}
			if (p.Used || c.EmailVerified)
			{
				return Err(409, "NoActionPending", "E-mail address already confirmed");
			}
			if (p.Expires <= Now)
			{
				return Err(410, "Expired", "Confirmation token expired");
			}
			p.Used = true;
			c.EmailVerified = true;
			var id = ++_cardSeq;
			var number = "29" + id.ToString("D10", CultureInfo.InvariantCulture);
			Cards.Add(new Card { Id = id, CustomerId = c.Id, Number = number + CheckDigit(number), Virtual = true, Active = true });
			c.Coupons.AddRange(Prizes.Where(x => x.Coupon).Select(x => x.NameKey));
			c.Activities.AddRange(Seed.Welcome(Now));
			var appId = r.Param("applicationId");
			if (!string.IsNullOrEmpty(appId))
			{
				c.Installations[appId] = Now;
			}
			Touch(c);
			return Json(CustomerView(c, r));
		}

		public IResult RequestPasswordReset(Req r)
		{
			var email = r.Raw;
			if (!ValidEmail(email))
			{
				return Err(400, "InvalidEmail", "Invalid e-mail address");
			}
			var c = Find(email);
			if (c == null)
			{
				return Err(404, "AccessDenied", "No customer with this e-mail address");
			}
			if (!c.EmailVerified)
			{
				return Err(403, "NotConfirmed", "E-mail address not confirmed");
			}
			var token = NewToken();
			_resets[token] = new Pending { CustomerId = c.Id, Expires = Now.AddSeconds(_s.PasswordResetTokenLifetime) };
			SendMail(c, "Reset your password", "password/" + token);
			return Results.Ok();
		}

		public IResult ResetPassword(Req r)
		{
			if (!_resets.TryGetValue(r.Route("token"), out var p) || ById(p.CustomerId) is not Customer c)
			{
				return Err(400, "InvalidRequest", "Unknown password reset token");
			}
			if (p.Used || p.Expires <= Now)
			{
				return Err(409, "NoActionPending", "Password reset token used or expired");
			}
			var password = r.Raw;
			if (CheckPassword(password) is IResult e)
			{
				return e;
			}
			p.Used = true;
			c.Password = password;
			return Json(CustomerView(c, r));
		}

		#endregion

		#region Customer

		public IResult GetCustomer(Req r) => Json(CustomerView(r.Me, r));

		public IResult VersionInfo(Req r) => Json(r.Me.Revision.ToString(CultureInfo.InvariantCulture));

		public IResult CurrentAppVersion(Req r) => Json(_s.MinAppVersion);

		public IResult SendAppVersion(Req r)
		{
			var version = Str(r.Json, "appVersion");
			if (string.IsNullOrEmpty(version))
			{
				return Err(400, "InvalidRequest", "appVersion is required");
			}
			r.Me.AppVersion = version;
			return Results.NoContent();
		}

		// Sent without a token: the customer is the one of the body's id.
		public IResult UpdateBasicInfo(Req r)
		{
			var j = r.Json;
			var c = ById(Str(j, "id"));
			if (c == null || !c.EmailVerified)
			{
				return Err(403, "AccessDenied", "Unknown customer");
			}
			var birth = CheckBirth(j, out var dob);
			var error = CheckNames(Str(j, "firstName"), Str(j, "lastName")) ?? birth;
			if (error != null)
			{
				return error;
			}
			c.FirstName = Str(j, "firstName");
			c.LastName = Str(j, "lastName");
			c.DateOfBirth = dob;
			c.Gender = ReadGender(j) ?? c.Gender;
			Touch(c);
			return Results.NoContent();
		}

		public IResult UpdateName(Req r)
		{
			var j = r.Json;
			if ((CheckNames(Str(j, "firstName"), Str(j, "lastName")) ?? CheckSentBirth(j)) is IResult e)
			{
				return e;
			}
			r.Me.FirstName = Str(j, "firstName");
			r.Me.LastName = Str(j, "lastName");
			Touch(r.Me);
			return Results.NoContent();
		}

		public IResult UpdateAddress(Req r)
		{
			if (r.Json["address"] is not JsonObject a)
			{
				return Err(400, "InvalidRequest", "address is required");
			}
			if (CheckSentBirth(r.Json) is IResult e)
			{
				return e;
			}
			r.Me.Address = new Address { Street = Str(a, "street"), StreetNumber = Str(a, "streetNumber"), City = Str(a, "city"), Zip = Str(a, "zip"), Mobile = Str(a, "mobile") };
			Touch(r.Me);
			return Results.NoContent();
		}

		public IResult UpdatePassword(Req r)
		{
			string old = Str(r.Json, "oldPassword"), password = Str(r.Json, "newPassword");
			if (old == null || password == null)
			{
				return Err(400, "InvalidRequest", "oldPassword and newPassword are required");
			}
			if (old != r.Me.Password)
			{
				return Err(403, "AccessDenied", "Wrong password");
			}
			if (CheckPassword(password) is IResult e)
			{
				return e;
			}
			r.Me.Password = password;
			return Results.NoContent();
		}

		public IResult UpdateEmail(Req r)
		{
			string password = Str(r.Json, "oldPassword"), email = Str(r.Json, "newEmail")?.Trim();
			if (password == null || string.IsNullOrEmpty(email))
			{
				return Err(400, "InvalidRequest", "oldPassword and newEmail are required");
			}
			if (password != r.Me.Password)
			{
				return Err(403, "AccessDenied", "Wrong password");
			}
			if (CheckEmail(email, r.Me) is IResult e)
			{
				return e;
			}
			r.Me.Email = email;
			Touch(r.Me);
			return Results.NoContent();
		}

		public IResult UpdateOptIns(Req r)
		{
			bool? general = Bool(r.Json, "generalOptin"), promotion = Bool(r.Json, "promotionOptin"), push = Bool(r.Json, "pushOptin");
			if (general == null || promotion == null || push == null)
			{
				return Err(400, "InvalidRequest", "generalOptin, promotionOptin and pushOptin are required");
			}
			r.Me.GeneralOptin = general.Value;
			r.Me.PromotionOptin = promotion.Value;
			r.Me.PushOptin = push.Value;
			Touch(r.Me);
			return Results.NoContent();
		}

		public IResult UpdatePushToken(Req r)
		{
			r.Me.PushToken = Str(r.Json, "pushToken");
			r.Me.OperationSystem = Str(r.Json, "operationSystem");
			return Results.NoContent();
		}

		// What the server's push sender would do: records a notification to confirm and logs the message it sends, the data
		// a device receives.
		public Notification SendNotification(string customerId, string title = null, string deepLink = null)
		{
			var n = new Notification { Aid = NewToken(), Hash = NewToken(), CustomerId = customerId };
			n.Message = JsonSerializer.Serialize(new { title, deeplink = deepLink, aid = n.Aid, hash = n.Hash }, Web);
			Notifications[n.Aid] = n;
			_log.LogInformation("Push to {Token}: {Message}", ById(customerId)?.PushToken, n.Message);
			return n;
		}

		// The till's booking of a purchase: the points as an activity at the store; the new balance (also in the log).
		public int BookPurchase(Customer c, int points)
		{
			c.Activities.Add(new Activity { At = Now, Points = points, Store = Seed.Till });
			Touch(c);
			var balance = Balance(c);
			_log.LogInformation("Purchase of {Email}: {Points} points, balance {Balance}", c.Email, points, balance);
			return balance;
		}

		public IResult ConfirmNotification(Req r)
		{
			if (!Notifications.TryGetValue(r.Route("aid"), out var n) || n.Hash != r.Param("hash"))
			{
				return Err(400, "InvalidRequest", "Unknown notification");
			}
			if (n.CustomerId != r.Me.Id)
			{
				return Err(403, "AccessDenied", "Notification of another customer");
			}
			n.ConfirmedAt ??= Now;
			return Results.NoContent();
		}

		public IResult Delete(Req r)
		{
			var password = r.Raw;
			if (string.IsNullOrEmpty(password))
			{
				return Err(400, "InvalidRequest", "Password is required");
			}
			if (password != r.Me.Password)
			{
				return Err(403, "AccessDenied", "Wrong password");
			}
			Customers.Remove(r.Me);
			Cards.RemoveAll(k => k.CustomerId == r.Me.Id);
			_log.LogInformation("Customer {Id} ({Email}) deleted", r.Me.Id, r.Me.Email);
			return Results.NoContent();
		}

		#endregion

		#region Loyalty cards, promotion, top rewards

		// Adds a plastic card; an active plastic card is replaced (a limited number of times a year).
		public IResult AddCard(Req r)
		{
			var number = Str(r.Json, "uniqueName")?.Trim();
			if (string.IsNullOrEmpty(number))
			{
				return Err(400, "InvalidRequest", "uniqueName is required");
			}
			if (!ValidCardNumber(number))
			{
				return Err(400, "LoyaltyCardNumberInvalid", "Invalid card number");
			}
			if (Cards.Any(k => k.Number == number))
			{
				return Err(409, "AlreadyRegisteredLoyaltyCard", "Card already registered");
			}
			var mine = Cards.Where(k => k.CustomerId == r.Me.Id).ToList();
			if (mine.Count >= _s.MaxCards)
			{
				return Err(403, "LimitReached", "Card limit reached");
			}
			var old = mine.FirstOrDefault(k => k.Active && !k.Virtual);
			if (old != null)
			{
				if (r.Me.CardReplacements.Count(t => t > Now.AddYears(-1)) >= _s.CardReplacementsPerYear)
				{
					return Err(403, "YearlyLimitReached", "No more card replacements this year");
				}
				old.Active = false;
				r.Me.CardReplacements.Add(Now);
			}
			var card = new Card { Id = ++_cardSeq, CustomerId = r.Me.Id, Number = number, Active = true };
			Cards.Add(card);
			Touch(r.Me);
			return Json(CardView(card));
		}

		public IResult PointHistory(Req r)
		{
			var lots = Lots(r.Me);
			var until = lots.Count == 0 ? (DateTime?)null : lots[0].Until;
			return Json(new
			{
				loyaltyPointActivities = r.Me.Activities.OrderByDescending(a => a.At).Select(a => new { dateTime = Local(a.At), points = a.Points, address = AddressView(a.Store) }).ToList(),
				expiryDate = until == null ? null : Local(until.Value),
				expiryPoints = until == null ? (int?)null : lots.Where(l => l.Until.Date == until.Value.Date).Sum(l => l.Left)
			});
		}

		public IResult PromotionImageUrl(Req r) => Text(string.IsNullOrEmpty(PromotionImage) ? "" : r.BaseUrl + "images/" + PromotionImage);

		public IResult Image(Req r)
		{
			var name = r.Route("name");
			return name == PromotionImage || Prizes.Any(p => p.NameKey + ".png" == name) ? Results.Bytes(Png, "image/png") : Results.NotFound();
		}

		// Status-only: 403 limit reached, 422 out of stock. Points are taken here.
		public IResult Redeem(Req r)
		{
			var p = Prizes.FirstOrDefault(x => !x.Coupon && x.NameKey == r.Route("rewardName") && x.ValidTill > Now);
			if (p == null)
			{
				return Err(404, "InvalidRequest", "Unknown reward");
			}
			if (_transactions.Values.Count(t => t.CustomerId == r.Me.Id && t.NameKey == p.NameKey) >= _s.TopRewardLimit)
			{
				return Err(403, "LimitReached", "Reward limit reached");
			}
			if (p.Stock == 0)
			{
				return Err(422, "LimitReached", "Out of stock");
			}
			if (Balance(r.Me) < p.Points)
			{
				return Err(400, "InvalidRequest", "Not enough points");
			}
			p.Stock--;
			r.Me.Activities.Add(new Activity { At = Now, Points = -p.Points });
			Touch(r.Me);
			var tx = new Transaction { Id = NewToken(), CustomerId = r.Me.Id, NameKey = p.NameKey };
			_transactions[tx.Id] = tx;
			return Text(tx.Id);
		}

		public IResult Checkout(Req r)
		{
			var failed = new { success = false, url = (string)null };
			if (!string.IsNullOrEmpty(_s.CheckoutCredentials) && r.Header("Authorization") != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_s.CheckoutCredentials)))
			{
				return Json(failed, 401);
			}
			var j = r.Json;
			var id = Str(j, "transaction");
			if (id == null || !_transactions.TryGetValue(id, out var tx) || tx.CustomerId != Str(j["user"], "id") || !(j["products"] is JsonArray products && products.Any(x => x?.ToString() == tx.NameKey)))
			{
				return Json(failed, 400);
			}
			tx.CheckedOut = true;
			return Json(new { success = true, url = r.BaseUrl + "top-rewards/checkout/" + tx.Id });
		}

		public IResult CheckoutPage(Req r) => _transactions.TryGetValue(r.Route("transaction"), out var tx) && tx.CheckedOut
			? Results.Content($"<html><body><h1>Checkout</h1><p>{tx.NameKey} for customer {tx.CustomerId}</p></body></html>", "text/html")
			: Results.NotFound();

		public IResult ProductCount(Req r)
		{
			var product = Str(r.Json, "product");
			if (string.IsNullOrEmpty(product))
			{
				return Json(new { success = false, count = 0, messages = new[] { "product is required" } }, 400);
			}
			var count = Prizes.Where(p => !p.Coupon && p.Stock != null && p.ValidTill > Now && p.Name.Contains(product, StringComparison.OrdinalIgnoreCase)).Sum(p => p.Stock.Value);
			return Json(new { success = true, count, messages = new string[0] });
		}

		#endregion
	}
}

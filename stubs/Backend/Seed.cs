// Stand-in for the backend server's configuration and its seed data (prize catalogue, welcome points, the till's store).
using System;
using System.Collections.Generic;

namespace Backend
{
	// Bound from configuration: command line --Key=value, environment variables.
	public class Settings
	{
		// The Authorization parameter the app sends on login and refresh: base64("obrivex-app:obrivex-client-secret").
		public string BasicAuthCredentials { get; set; } = "b2JyaXZleC1hcHA6b2JyaXZleC1jbGllbnQtc2VjcmV0";
		public int AccessTokenLifetime { get; set; } = 3600;
		public int RefreshTokenLifetime { get; set; } = 2592000;
		public int ConfirmationTokenLifetime { get; set; } = 172800;
		public int PasswordResetTokenLifetime { get; set; } = 86400;
		public string MinAppVersion { get; set; } = "1.0.0";
		// Host of the deep links in the mails (one the app's DeepLinkExecutorService accepts).
		public string MailLinkHost { get; set; } = "stage.loyalty.example";
		public int MinimumAge { get; set; } = 16;
		public int PasswordMinLength { get; set; } = 8;
		public string BannedEmailDomains { get; set; } = "banned.example";
		public int MaxCards { get; set; } = 10;
		public int CardReplacementsPerYear { get; set; } = 1;
		public int AppInstallsPerYear { get; set; } = 5;
		public int TopRewardLimit { get; set; } = 1;
		public int PointsValidityDays { get; set; } = 365;
		// "user:password" the top-reward checkout requires as HTTP Basic; empty: none.
		public string CheckoutCredentials { get; set; } = "";
		public string PathBase { get; set; } = "";
	}

	public static class Seed
	{
		public const string PromotionImage = "promotion.png";

		public static List<Prize> Prizes(DateTime now) => new List<Prize>
		{
			new Prize { Coupon = true, Name = "Free coffee", NameKey = "coupon_free_coffee", Description = "One small coffee of your choice.", Colour = "#6F4E37", ValidTill = now.AddDays(60) },
			new Prize { Coupon = true, Name = "2 for 1 burger", NameKey = "coupon_two_for_one", Description = "Two burgers for the price of one.", Colour = "#FFCC00", ValidTill = now.AddDays(30) },
			new Prize { Coupon = true, Name = "10% off", NameKey = "coupon_ten_percent", Description = "10% off your whole order.", Colour = "DA291C", ValidTill = now.AddDays(90) },
			new Prize { Name = "Small fries", NameKey = "reward_small_fries", Description = "Small fries for your points.", Points = 50, Colour = "#FFC72C", ValidTill = now.AddDays(365) },
			new Prize { Name = "Cheeseburger", NameKey = "reward_cheeseburger", Description = "A cheeseburger for your points.", Points = 150, Colour = "#27251F", ValidTill = now.AddDays(365) },
			new Prize { Name = "Playstation 5", NameKey = "reward_playstation", Description = "While stocks last.", Points = 1000, Colour = "#003791", ValidTill = now.AddDays(180), Stock = 3 },
		};

		// The store of the till that books purchases (POST /purchase).
		public static Address Till => new Address { Street = "Friedrichstraße", StreetNumber = "100", Zip = "10117", City = "Berlin" };

		// Given to an account when its e-mail address is confirmed.
		public static Activity[] Welcome(DateTime now) => new[] { new Activity { At = now, Points = 200 } };
	}
}

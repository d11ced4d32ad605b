// Stand-in of the game's own server: the .php endpoints the game posts to (login, sync, market, purchase
// validation, daily rewards, messages, ads, "our games", invites) and the images their replies point at.
// Plain, state in memory for the life of the process, routed by path alone (the networking stand-ins send
// every host the game names here). Start: dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080
// A request is a form with "data" (JSON of the fields) and "token" (lowercase hex SHA-256 of data + signature).
// A reply is {"data":{...},"token":"..."} with token = SHA-256 of the JSON of data + signature, where data is
// encoded as the client's Json.encode re-encodes it (Newtonsoft, compact), or a plain error code of
// Strings.serverErrors. GAME_SERVER_DAY_SECONDS (default 86400) is the day of the daily reward claims.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

const string signature = "YOUR_SERVER_SIGNATURE";
long daySeconds = long.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_DAY_SECONDS"), out long day) ? day : 86400;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
var app = builder.Build();

var players = new List<Player>();
var invites = new Dictionary<string, Invite>();
var dailyClaims = new Dictionary<string, Dictionary<string, long>>();
byte[] png = BlankPng();

// Checks the form and its token, answers with the handler's data (plus the request's bundle) or its error.
void Post(string path, Func<Dictionary<string, object>, string, object> answer)
{
	app.MapPost(path, async (HttpRequest req) =>
	{
		IFormCollection form = req.HasFormContentType ? await req.ReadFormAsync() : null;
		string dataText = form == null ? "" : form["data"].ToString();
		string token = form == null ? "" : form["token"].ToString();
		if (dataText == "")
			return Results.Text("EKSIK_BILGI");
		if (token != Sha256(dataText + signature))
			return Results.Text("TOKEN_HATALI");
		Dictionary<string, object> data;
		try { data = Decode(dataText) as Dictionary<string, object>; }
		catch (JsonException) { data = null; }
		if (data == null)
			return Results.Text("JSON_COZULEMEDI");
		string bundle = Str(data, "bundle");
		if (bundle == "")
			return Results.Text("BUNDLE_HATALI");
		lock (players)
		{
			object reply = answer(data, req.Scheme + "://" + req.Host);
			if (reply is string error)
				return Results.Text(error);
			var replyData = (Dictionary<string, object>)reply;
			replyData["bundle"] = bundle;
			string json = JsonConvert.SerializeObject(replyData);
			return Results.Text("{\"data\":" + json + ",\"token\":\"" + Sha256(json + signature) + "\"}", "application/json");
		}
	});
}

// Finds the player by game-services id, else by device (one not bound to another game-services id), else
// creates one with the next client_id; answers the profile (UserProfile's fields).
Post("/Profile/user_login.php", (data, baseUrl) =>
{
	var service = data.GetValueOrDefault("service_profile") as Dictionary<string, object> ?? new Dictionary<string, object>();
	string gsId = Str(data, "gs_id");
	if (gsId == "")
		gsId = Str(service, "playerId");
	string deviceId = Str(data, "device_id");
	Player p = (gsId == "" ? null : players.Find(x => x.profile.gs_id == gsId))
		?? (deviceId == "" ? null : players.Find(x => x.profile.device_id == deviceId && (x.profile.gs_id == "" || gsId == "")));
	if (p == null)
	{
		p = new Player();
		p.profile.client_id = players.Count + 1;
		p.profile.display_name = Str(service, "displayName") != "" ? Str(service, "displayName") : Str(service, "username");
		if (p.profile.display_name == "")
			p.profile.display_name = "Player" + p.profile.client_id;
		players.Add(p);
	}
	if (p.profile.gs_id == "")
		p.profile.gs_id = gsId;
	if (p.profile.gs_username == "")
		p.profile.gs_username = Str(service, "username");
	if (p.profile.email == "")
		p.profile.email = Str(service, "email");
	p.profile.device_id = deviceId;
	return new Dictionary<string, object> { ["profile"] = p.profile };
});

// Sent key -> key the client reads back.
var syncParts = new Dictionary<string, string> { ["finance"] = "finance", ["vehicle_inventory"] = "vehicles", ["statics"] = "statics", ["events"] = "events", ["eventRanks"] = "eventRanks", ["licenses"] = "licenses" };

// s=Write stores every part sent; both answer what is stored, and diff_state tells whether a stored part
// differs from the same part sent.
Post("/Profile/user_sync.php", (data, baseUrl) =>
{
	long clientId = Long((data.GetValueOrDefault("profile") as Dictionary<string, object>)?.GetValueOrDefault("client_id"));
	Player p = players.Find(x => x.profile.client_id == clientId);
	if (p == null)
		return "KULLANICI_BULUNAMADI";
	string s = Str(data, "s");
	if (s != "Read" && s != "Write")
		return "EKSIK_BILGI";
	bool diff = false;
	foreach (var part in syncParts)
	{
		if (!data.TryGetValue(part.Key, out object sent))
			continue;
		if (s == "Write")
			p.saved[part.Value] = sent;
		else if (p.saved.TryGetValue(part.Value, out object stored) && JsonConvert.SerializeObject(stored) != JsonConvert.SerializeObject(sent))
			diff = true;
	}
	if (s == "Write")
		p.profile.last_sync = Now();
	return new Dictionary<string, object>(p.saved) { ["diff_state"] = diff };
});

Post("/Market/market_products.php", (data, baseUrl) => new Dictionary<string, object>
{
	["urunler"] = new object[] {
		new { urunId = "coins_small", isim = "Small coin pack", tip = "Coin", iskontoYuzdesi = 0, marketFiyat = "$0.99", varliklar = new object[] { new { tip = "Money", oyunPara = 5000 } } },
		new { urunId = "coins_medium", isim = "Medium coin pack", tip = "Coin", iskontoYuzdesi = 20, marketFiyat = "$4.99", varliklar = new object[] { new { tip = "Money", oyunPara = 30000 } } },
		new { urunId = "coins_large", isim = "Large coin pack", tip = "Coin", iskontoYuzdesi = 35, marketFiyat = "$9.99", varliklar = new object[] { new { tip = "Money", oyunPara = 80000 }, new { tip = "Gold", oyunPara = 10 } } }
	},
	["bedavalar"] = new object[] {
		new { enumTip = "Like", oyunPara = 1000, clickUrl = Uri.EscapeDataString("https://www.facebook.com/examplestudio") },
		new { enumTip = "Follow", oyunPara = 1000, clickUrl = Uri.EscapeDataString("https://twitter.com/examplestudio") }
	},
	["oyunlarimiz"] = new object[] {
		new { isim = "Example Rally", resimYolu = Uri.EscapeDataString(baseUrl + "/images/newgame_banner.png"), oyunUrl = Uri.EscapeDataString("market://details?id=com.example.othergame"), oyunPara = 1000 }
	}
});

// No purchase is valid here.
Post("/Market/google_purchase_validation.php", (data, baseUrl) => "SATIS_ONAYLANMADI");

// The player's recorded claims (reward id -> unix seconds), by client_id, or by device before a login.
Dictionary<string, long> Claims(Dictionary<string, object> data)
{
	long clientId = Long(data.GetValueOrDefault("client_id"));
	string key = clientId != 0 ? "c" + clientId : "d" + Str(data, "device_id");
	if (!dailyClaims.TryGetValue(key, out var claims))
		dailyClaims[key] = claims = new Dictionary<string, long>();
	return claims;
}

// The client adds every answered id to its held rewards and opens the next one a day after the last.
Post("/Rewards/daily_rewards.php", (data, baseUrl) => new Dictionary<string, object> { ["dailyRewards"] = Claims(data) });

// Records the first sent reward not yet recorded, at most one a day.
Post("/Rewards/claim_daily_rewards.php", (data, baseUrl) =>
{
	var claims = Claims(data);
	string next = (data.GetValueOrDefault("rewards") as Dictionary<string, object>)?.Keys.FirstOrDefault(id => !claims.ContainsKey(id));
	if (next != null && (claims.Count == 0 || Now() - claims.Values.Max() >= daySeconds))
		claims[next] = Now();
	return new Dictionary<string, object> { ["dailyRewards"] = claims };
});

Post("/Message/server_msg.php", (data, baseUrl) => new Dictionary<string, object>
{
	["msgs"] = new object[] {
		new { id = "welcome", title = "WELCOME", msg = "Welcome, racer!", url = "", positiveButtonTitle = "OK", negativeButtonTitle = "", odul = 0, hasAction = false },
		new { id = "gift1", title = "A GIFT FOR YOU", msg = "Take 500 coins on us.", url = "", positiveButtonTitle = "CLAIM", negativeButtonTitle = "LATER", odul = 500, hasAction = true }
	}
});

Post("/Ads/ad_list.php", (data, baseUrl) => new Dictionary<string, object>
{
	["showAdStep"] = 1,
	["ads"] = new object[] {
		new { company = "UnityAds", rewardedUnitId = "rewardedVideo", interstitialUnitId = "video", bannerUnitId = "", rewarded = true, interstitial = true, banner = false },
		new { company = "Admob", rewardedUnitId = "admob-rewarded", interstitialUnitId = "admob-interstitial", bannerUnitId = "admob-banner", rewarded = true, interstitial = true, banner = false }
	}
});

Post("/Ads/oyunlarimiz.php", (data, baseUrl) => new Dictionary<string, object>
{
	["oyunlar"] = new object[] {
		new { baslik = "Example Rally", market_url = "market://details?id=com.example.othergame", banner_url = Uri.EscapeDataString(baseUrl + "/images/othergame_banner.png"), icon_url = Uri.EscapeDataString(baseUrl + "/images/othergame_icon.png") }
	},
	["interval"] = 120,
	["max_gosterim"] = 3,
	["otomatik_goster"] = true
});

// Records the sent invite ids for a known player; answers those that are the player's.
Post("/Profile/invite_friends.php", (data, baseUrl) =>
{
	long clientId = Long(data.GetValueOrDefault("client_id"));
	if (clientId == 0 || !players.Exists(x => x.profile.client_id == clientId))
		return "KULLANICI_BULUNAMADI";
	var ids = new List<object>();
	foreach (string id in Strings(data, "invites"))
	{
		if (!invites.ContainsKey(id))
			invites[id] = new Invite { sender = clientId };
		if (invites[id].sender == clientId)
			ids.Add(id);
	}
	return new Dictionary<string, object> { ["invite_ids"] = ids };
});

// The invited friend accepted: marks the invite accepted (once).
Post("/Profile/invite_success.php", (data, baseUrl) =>
{
	bool accepted = invites.TryGetValue(Str(data, "invite_id"), out Invite invite) && !invite.accepted;
	if (accepted)
		invite.accepted = true;
	return new Dictionary<string, object> { ["accepted"] = accepted };
});

// Answers the sent invites of this player that were accepted and not answered before (each pays once).
Post("/Profile/check_invites.php", (data, baseUrl) =>
{
	long clientId = Long(data.GetValueOrDefault("client_id"));
	var paid = new List<object>();
	foreach (string id in Strings(data, "invites"))
	{
		if (invites.TryGetValue(id, out Invite invite) && invite.sender == clientId && invite.accepted && !invite.paid)
		{
			invite.paid = true;
			paid.Add(id);
		}
	}
	return new Dictionary<string, object> { ["invites"] = paid };
});

app.MapGet("/images/{name}", () => Results.Bytes(png, "image/png"));

app.Run();

static string Sha256(string text) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));

static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

static string Str(Dictionary<string, object> d, string key) => d.GetValueOrDefault(key) as string ?? "";

static long Long(object o) => o is long l ? l : 0;

static IEnumerable<string> Strings(Dictionary<string, object> d, string key) => (d.GetValueOrDefault(key) as List<object> ?? new List<object>()).OfType<string>();

// JSON as the client's Json.decode gives it: Dictionary (key order kept), List, string, long, double, bool, null.
static object Decode(string json)
{
	using var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
	return Plain(JToken.ReadFrom(reader));
}

static object Plain(JToken t) => t switch
{
	JObject o => o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value)),
	JArray a => a.Select(Plain).ToList(),
	_ => ((JValue)t).Value
};

// A 1x1 white PNG, the blank placeholder of every image.
static byte[] BlankPng()
{
	var png = new MemoryStream();
	png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
	void Chunk(string type, byte[] body)
	{
		byte[] typed = Encoding.ASCII.GetBytes(type).Concat(body).ToArray();
		var number = new byte[4];
		BinaryPrimitives.WriteUInt32BigEndian(number, (uint)body.Length);
		png.Write(number);
		png.Write(typed);
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typed)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
		png.Write(number);
	}
	Chunk("IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
	var pixels = new MemoryStream();
	using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
		zlib.Write(new byte[] { 0, 255, 255, 255, 255 });
	Chunk("IDAT", pixels.ToArray());
	Chunk("IEND", new byte[0]);
	return png.ToArray();
}

class Profile
{
	public long client_id;
	public string gs_id = "", gs_username = "", display_name = "", email = "";
	public long last_sync;
	public string device_id = "";
}

class Player
{
	public Profile profile = new Profile();
	// Reply key -> the part as last written.
	public Dictionary<string, object> saved = new Dictionary<string, object>();
}

class Invite
{
	public long sender;
	public bool accepted, paid;
}

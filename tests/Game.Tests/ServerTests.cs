// The game server stand-in through the client's own code: the reply token/bundle handshake, login, sync,
// purchase validation and the error replies.
using System;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class ServerTests
{
	static GameManager Game => GameManager.Instance;

	// A form posted the way the client builds one (ServerForm: data + token), to the path given.
	static UnityWebRequest Post(string path, ServerForm form, string token = null)
	{
		WWWForm w = new WWWForm();
		w.AddField("data", form.GetForm());
		w.AddField("token", token ?? form.GetToken(Game.serverSignature));
		UnityWebRequest request = UnityWebRequest.Post("https://game-server.example" + path, w);
		request.Send();
		return request;
	}

	static ServerForm Form(string bundle)
	{
		ServerForm form = new ServerForm();
		form.AddField("v", Game.appVersion);
		form.AddField("bundle", bundle);
		return form;
	}

	// Signs in to game services as the player of that id and runs the client's server login.
	static void Login(string playerId)
	{
		Environment.SetEnvironmentVariable("GPG_PLAYER_ID", playerId);
		try
		{
			Game.Login(SocialMediaName.GameServices);
			Player.Pass(2f);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GPG_PLAYER_ID", null);
		}
	}

	[Fact]
	public void Handshake_PassesARealReply_FailsAChangedByteOrAnotherBundle()
	{
		TestGame.Boot();
		string text = Post("/Market/market_products.php", Form(Game.bundle)).downloadHandler.text;
		ServerResponse real = Game.GetServerResponseObj(text);
		Assert.True(Game.CheckServerHandshake(ref real));

		ServerResponse changed = Game.GetServerResponseObj(text.Replace("Small coin pack", "Small coin pacK"));
		Assert.False(Game.CheckServerHandshake(ref changed));

		ServerResponse otherBundle = Game.GetServerResponseObj(Post("/Market/market_products.php", Form("com.other.game")).downloadHandler.text);
		Assert.True(otherBundle.CheckToken(Game.serverSignature));
		Assert.False(Game.CheckServerHandshake(ref otherBundle));
	}

	[Fact]
	public void Login_CreatesAPlayer_ThenFindsItFromAnotherDevice()
	{
		string playerId = "gp-" + Guid.NewGuid().ToString("N");
		TestGame.Boot();
		Assert.Equal(0, Game.profile.client_id);
		Login(playerId);
		long created = Game.profile.client_id;
		Assert.NotEqual(0, created);
		Assert.Equal(playerId, Game.profile.gs_id);

		TestGame.Boot();
		Login(playerId);
		Assert.Equal(created, Game.profile.client_id);
	}

	[Fact]
	public void Sync_WriteThenRead_GivesBackWhatWasWritten()
	{
		TestGame.Boot();
		Login("gp-" + Guid.NewGuid().ToString("N"));
		Game.UpdateMoney(12345, PriceType.Money, Operation.Equal);
		Game.SendSyncServer(ServerSyncType.Write, new[] { SyncDataType.Finance });
		Player.Pass(0.5f);

		Game.UpdateMoney(1, PriceType.Money, Operation.Equal);
		bool done = false;
		Game.SendSyncServer(ServerSyncType.Read, null, false, () => done = true);
		Player.Pass(0.5f);
		Assert.True(done);
		Assert.Equal(12345, Game.remoteUser.finance.money);
		Assert.True(Game.remoteUser.isDifferent);
		Assert.Equal(1, Game.finance.money);
	}

	[Fact]
	public void PurchaseValidation_IsRefused()
	{
		TestGame.Boot();
		// The form StoreManager.RemoteValidate posts.
		ServerForm form = new ServerForm();
		form.AddField("receipt", Prime31.Json.decode("{\"orderId\":\"GPA.1\",\"productId\":\"coins_small\"}"));
		form.AddField("sign", "signature");
		form.AddField("v", Game.appVersion);
		form.AddField("bundle", Game.bundle);
		UnityWebRequest request = Post("/Market/google_purchase_validation.php", form);
		Assert.Equal("SATIS_ONAYLANMADI", request.downloadHandler.text);
		Assert.True(Game.CheckWWError(request, Custom.DebugType.IAP, false, true));
	}

	[Fact]
	public void BadToken_AnswersTheErrorString_ThatCheckWWErrorCatches()
	{
		TestGame.Boot();
		UnityWebRequest request = Post("/Profile/user_login.php", Form(Game.bundle), new string('0', 64));
		Assert.Equal("TOKEN_HATALI", request.downloadHandler.text);
		Assert.True(Game.CheckWWError(request, Custom.DebugType.ServerLogin, false));
		Assert.Null(Game.GetServerResponseObj(request.downloadHandler.text));
	}
}

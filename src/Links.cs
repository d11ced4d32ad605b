using UnityEngine;

public class Links {

    private const string serverGameFolder = "";

    private const string profileFolder = "Profile/";
    private const string marketFolder = "Market/";
    private const string friendFolder = "Friend/";

#if MODE_TEST
    private const string https = "https://game-api.example/";
#else
    private const string https = "https://game-api.example/";
#endif

    private const string adsFolder = "Ads/";
    private const string msgFolder = "Message/";
    private const string odullerFolder = "Rewards/";

    //RealtimeDB
    private const string fullPath = https;
        
    //GET CALLS
    public const string get_server_msg = https + msgFolder + "server_msg.php";
    public const string get_market_products = https + marketFolder + "market_products.php";
    public const string validate_purchase = https + marketFolder + "google_purchase_validation.php";

	//POST FORM CALLS
    public const string user_sync_url = https + profileFolder + "user_sync.php";
	public const string user_login_url = https + profileFolder + "user_login.php";
    public const string invite_url = https + profileFolder + "invite_friends.php";

	public const string get_server_ads_url = https + adsFolder + "ad_list.php";
    public const string oyunlarimiz_url = https + adsFolder + "oyunlarimiz.php";

    public const string daily_rewards_url = https + odullerFolder + "daily_rewards.php";
    public const string claim_daily_rewards_url = https + odullerFolder + "claim_daily_rewards.php";

    public const string davet_kabulleri_url = https + profileFolder + "check_invites.php";
    public const string davet_basarili_url = https + profileFolder + "invite_success.php";

    //OTHERS
    public const string driveline_marketURL = "market://details?id=com.example.racinggame";

    public const string driveline_fbUrl = "https://www.facebook.com/exampleracinggame";

#if MODE_TEST
    public const string driveline_fbOfficialUrl = "https://www.facebook.com/exampleracinggame";
#else
    public const string driveline_fbOfficialUrl = "https://www.facebook.com/examplestudio";
#endif
    public const string driveline_twitterUrl = "https://twitter.com/examplestudio";
    public const string driveline_instagramUrl = "https://instagram.com/examplestudio";
    public const string youtube_kanal = "https://youtube.com/c/examplestudio";

    public const string user_agreement_url = "http://studio.example/user-agreement.html";
}

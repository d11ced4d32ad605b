using UnityEngine;

/// <summary>
/// One of our other games, as the "our games" list gives it, with its loaded icon and banner.
/// </summary>
[System.Serializable]
public class BizimOyun
{
	public string baslik;	
    public string market_url;
	public string banner_url;	
	public string icon_url;
    public Texture2D banner_img;
    public Texture2D icon;
}

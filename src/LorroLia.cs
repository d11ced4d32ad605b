using UnityEngine;

/// <summary>
/// Serializable data holder with URL strings and loaded textures.
/// </summary>
[System.Serializable]
public class LorroLia
{
	public string baslik;	
    public string market_url;
	public string banner_url;	
	public string icon_url;
    public Texture2D banner_img;
    public Texture2D icon;
}

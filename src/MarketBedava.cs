using UnityEngine;

/// <summary>
/// Market bedava.
/// </summary>
[System.Serializable]
public class MarketBedava {
	public string enumTip;
	public int oyunPara;
	public string clickUrl;

	public MarketBedava() {}

	/// <summary>
	/// Initializes a new instance of the <see cref="MarketBedava"/> class.
	/// </summary>
	/// <param name="m_enumTip">Reward Type.</param>
	/// <param name="m_oyunPara">Reward Amount.</param>
	/// <param name="m_url">Click URL</param>
	public MarketBedava(string m_enumTip, int m_oyunPara, string m_url) {
		enumTip		= m_enumTip;
		oyunPara	= m_oyunPara;
		clickUrl	= m_url;
	}
}

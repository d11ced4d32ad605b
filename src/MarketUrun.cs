using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Market urun.
/// </summary>
public class MarketUrun {
	public string urunId;
	public string isim;
	public string tip;
	public UrunTipi enumTip;
	/// <summary>
	/// Discount percentage for the product.
	/// </summary>
	public int iskontoYuzdesi;
	public string marketFiyat;
	public List<MarketVarlik> varliklar = new List<MarketVarlik>();

	public MarketUrun() {}

	/// <summary>
	/// Initializes a new instance of the <see cref="MarketUrun"/> class.
	/// </summary>
	/// <param name="m_tip">Type.</param>
	/// <param name="m_isim">Display Name.</param>
	/// <param name="m_marketFiyat">Market Fiyat.</param>
	/// <param name="m_urunId">URUN Identifier.</param>
	public MarketUrun(UrunTipi m_tip, string m_isim, string m_marketFiyat, string m_urunId) {
		enumTip			= m_tip;
		isim			= m_isim;
		marketFiyat		= m_marketFiyat;
		urunId			= m_urunId;
	}

}

/// <summary>
/// Market varlik.
/// </summary>
public class MarketVarlik {
	public string 		tip;
	public PriceType 	enumTip;
	public int 			oyunPara;

	public MarketVarlik() {}
}

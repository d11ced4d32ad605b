/*
 * Serializable record of four fields and a Texture2D banner; the five-argument constructor assigns
 * each parameter to the field of matching name.
 */
using UnityEngine;
using System;

[Serializable]
public class YeniOyun
{
    public string isim;
    public string resimYolu;
    public string oyunUrl;
    public int oyunPara;
    public Texture2D banner;

    public YeniOyun()
    {
    }

    public YeniOyun(string m_isim, string m_resimYolu, string m_oyunUrl, int m_oyunPara, Texture2D m_banner)
    {
        isim = m_isim;
        resimYolu = m_resimYolu;
        oyunUrl = m_oyunUrl;
        oyunPara = m_oyunPara;
        banner = m_banner;
    }
}

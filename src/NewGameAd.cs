/*
 * Serializable record of an ad: title, url, image texture and prize.
 */
using UnityEngine;
using System;

[Serializable]
public class NewGameAd
{
	public string title;
	public string url;
	public Texture2D image;
	public int prize;
}

/*
 * Holds the string keys the game uses to name its locally saved player records and its Realtime
 * Database nodes. They are all constants, so every reader and writer of one record spells its key
 * identically. Each value is distinct, so no two constants address the same entry. Renaming a
 * value sends reads to a new key and leaves anything saved under the old one unreached.
 */
using UnityEngine;

/// <summary>
/// Only constants are declared, so the class is used through its type name. Their values are copied
/// into each using site at compile time, so a change applies only where code is recompiled.
/// </summary>
public class Db {

	//Tablos
	public const string playerProfile = "Profil";
	public const string playerVehicles = "Araclar";
	public const string playerFinance = "Finans";
	public const string playerOptions = "Ayarlar";
    public const string playerStatistics = "Istatistik";
    public const string playerFriends = "Arkadaslar";
    public const string playerEvents = "Etkinlikler";
    public const string playerEventRanks = "EtkinlikRank";
    public const string playerTracks = "Bolumler";
    public const string drivingAssist = "AssistAcKapa";
    public const string shownDrivingAssistWindow = "AssistGoruldu";
    public const string mesajlar = "Mesajlar";
    public const string achievements = "Basarimlar";
    public const string scoreSyncTime = "k_skor_sync";
    public const string gsProfile = "Profile_GS";
    public const string lastServicesSync = "LastServicesSync";
    public const string remoteUser = "UzakProfili";
    public const string lastSummaryDownloadTime = "LastDownloadSummary";
    public const string lastAdCheck = "sonAdCheck";
    public const string frees = "bedavalar";
    public const string oyunlarimiz = "oyunlarimiz";
    public const string oyunlarimizGosterim = "oyunGosterim";
    public const string davetler = "davetler";
    public const string rateTime = "rateus";
    public const string bedava = "bedava";
    public const string invited = "davetedildim";
    public const string resetlendi = "resetlendi";
    public const string licenses = "licenses";
    public const string dailyRewards = "oduller";
    public const string unlockTutorial = "unlockTut";
    public const string upgradeTutorial = "upgradeTut";
    public const string goTutorial = "goTut";

    //RealtimeDatabase nodes
    public const string RRD_User = "uisd";
    /// <summary>
    /// The values from here on name cloud database nodes rather than local save entries.
    /// </summary>
    public const string RRD_Money = "mni";
    public const string RRD_Vehicles = "owncrs";
    public const string RRD_CurrentVehicle = "c";
    
    public const string RRD_Overrided = "RRD_Overrided";
    }

using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames.OurUtils;
using GooglePlayGames.BasicApi.SavedGame;
using System.Linq;
using System;
using Firebase;
using Firebase.Analytics;
using Prime31;


public class UserBase : GameBase
{
    public IEnumerator loginCoroutine;//SocialLogin
    [HideInInspector]
    public int lastOvertakeVehicleIndex;//Online Mod icin kullaniliyor..
    [HideInInspector]
    public bool loginInProgress;//User Login icin
    const string gobackToMenu = "GoBackToMenu";
    public SocialManager social = new SocialManager(); // SocialManager Class'ina Buradan Erisiyoruz.
    [HideInInspector]
    public UserProfile profile = new UserProfile();// Kisisel verileri profile sinifina tasiyoruz.
    [HideInInspector]
    public UserFinance finance = new UserFinance();// Para ve altin miktarini tutuyor.
    [HideInInspector]
    public VehicleInventory vehicleInventory = new VehicleInventory(); //Araclari tutuyoruz.
    [HideInInspector]
    public UserOptions options = new UserOptions();//Ayarlar
    public bool drivingAssistActive = true;//yoldan cikmayi ac - kapat oyun ici icin.
    [HideInInspector]
    public UserStatics statics = new UserStatics();//Track ve oyun zamanlarindan elde edilen bilgileri kaydetmek icin.
    [HideInInspector]
    public List<int> usedFreeProducts = new List<int>();//edinilmis butun bedava urunler. 
    public bool scoresSyncing;
    [HideInInspector]
    public GameDataSummary remoteDataSummary = new GameDataSummary();
    [HideInInspector]
    public RemoteUser remoteUser = new RemoteUser();
    [HideInInspector]
    public List<string> userAchievements = new List<string>();//Basarimlar
    public List<string> invites = new List<string>();//oyuna gelen davetler
    public Dictionary<VehicleClass, UserLicense> userLicenses = new Dictionary<VehicleClass, UserLicense>();
    public List<UserEvent> userEvents = new List<UserEvent>();//kazanilmis ve tamamlanmis etkinlikler
    public Dictionary<string, long> userDailyRewards = new Dictionary<string, long>();//edinilmis odüller
    public List<UserEventRank> userEventRanks = new List<UserEventRank>();
    public GSObject gameServices
    {
        get
        {
            return social.gameServices;
        }
    }
    public long clientId
    {
        get
        {
            return profile.client_id;
        }
    }
    public void SocialSettings()
    {
        social.Init();//GSAchievements daki Init'i cagiriyoruz hem nesneleri olusturmak icin, hem de SocialMediaName'den hangi sosyal medya olduguna karar vermek icin.
        gameServices.DetachListeners();
        gameServices.AttachListeners();
    }
    public void OnUserBaseDisabled()
    {
        try
        {
            gameServices.DetachListeners();
        }
        catch
        {

        }
    }
    public void OnUserBaseAwake()
    {
        GetLocalFinance();
        GetLocalOptions();//Ayarlari Local'den Al
        GetDrivingAssistState();
        GetLocalProfile();
        GetLocalDailyRewards();
        GetLocalVehicleInventory();
        GetLocalLicenses();
        GetLocalEvents();
        GetLocalStatics();
        GetLocalAchievements();
        GetLocalFrees();
    }
    /// <summary>
    /// One-time import of data saved under the older "uisd", "owncrs" and "c" keys. Each key is
    /// deleted once read, and the "RRD_Overrided" marker stops the import from running again.
    /// </summary>
    void OverrideRallyRacerDrift()
    {
        if (ES2.Exists("RRD_Overrided"))
            return;
        if (ES2.Exists("uisd"))
        {
            var dict = Json.decode<Dictionary<string, string>>(ES2.Load<string>("uisd"));
            if (dict!=null)
            {
                string rrdMoney = null;
                if (dict.TryGetValue("mni", out rrdMoney))
                {
                    // int.Parse throws on a value that is not a number; then "uisd" is not deleted
                    // and the marker is not written, so the import runs again next time.
                    this.finance.money = int.Parse(rrdMoney);
                    SaveLocalFinance();
                }
            }
            ES2.Delete("uisd");
        }
        if (ES2.Exists("owncrs"))
        {
            List<string> vehicles = ES2.LoadList<string>("owncrs");
            for (int i = 0; i < vehicles.Count; i++)
            {
                var rrdVehicle = ConvertRRDVehicle(vehicles[i]);
                if(rrdVehicle!=null)
                    if (!GameManager.Instance.HasVehicle(rrdVehicle.vehicleId))
                    {
                        List<string> user_colors = new List<string>();
                        for (int j = 0; j < rrdVehicle.colors.Length; j++)
                        {
                            if (rrdVehicle.colors[j].price.Equals(0))
                                user_colors.Add(rrdVehicle.colors[j].id);
                        }

                        // Imported vehicles get only the colours whose price is 0; user_colors[0]
                        // needs at least one of them.
                        UserVehicle user_vehicle = new UserVehicle(rrdVehicle.vehicleId ,-1,rrdVehicle.level, new List<string>(), user_colors, VehiclePaintStyle.Color, user_colors[0]);
                        vehicleInventory.vehicles.Add(user_vehicle);
                    }
            }
            ES2.Delete("owncrs");
        }
        if (ES2.Exists("c"))
        {
            var selected_car = ES2.Load<string>("c");
            Vehicle selected_vehicle = ConvertRRDVehicle(selected_car);
            // ConvertRRDVehicle returns null for an unknown id, and this line does not check for
            // it.
            if (GameManager.Instance.HasVehicle(selected_vehicle.vehicleId))
            {
                vehicleInventory.currentVehicleId = selected_vehicle.vehicleId;
            }
            ES2.Delete("c");
        }
        SaveLocalVehicleInventory();
        // Written last, so an import that fails part way is tried again.
        using (ES2Writer writer = ES2Writer.Create("RRD_Overrided"))
        {
            writer.Write(true);
            writer.Save();
        }
    }
    Vehicle ConvertRRDVehicle(string old)
    {
        for (int i = 0; i < vehicleDB.vehicleList.Count; i++)
        {
            if (old == vehicleDB.vehicleList[i].RRD_vehicleId)
                return vehicleDB.vehicleList[i];
        }
        return null;
    }
    void GetDrivingAssistState()
    {
        if (ES2.Exists("AssistAcKapa"))
        {
            using (ES2Reader reader = ES2Reader.Create("AssistAcKapa"))
                drivingAssistActive = reader.Read<bool>();
        }
        else
        {
            this.drivingAssistActive = true;
            this.SaveDrivingAssist();
        }
    }
    /// <summary>
    /// Takes the value last in the dictionary's enumeration order, which for Dictionary is
    /// insertion order only while no entry has been removed.
    /// </summary>
    public long GetLastRewardTime()
    {
        if (this.userDailyRewards.Count == 0)
            return 0;
        // Returns 0 when no reward has been claimed, which callers see as a time long past.
        return this.userDailyRewards.Values.Last<long>();
    }
    void GetLocalDailyRewards()
    {
        if (ES2.Exists("oduller"))
        {
            using (ES2Reader reader = ES2Reader.Create("oduller"))
                this.userDailyRewards = reader.ReadDictionary<string, long>();
        }
    }
    void GetLocalEvents()
    {
        if (ES2.Exists("Etkinlikler"))
        {
            using (ES2Reader reader = ES2Reader.Create("Etkinlikler"))
            {
                this.userEvents = reader.ReadList<UserEvent>();
                if (this.userEvents.Count != 0)
                {
                    foreach (UserEvent userEvent in this.userEvents)
                    {
                        string seasonId = userEvent.seasonId;
                        // Passed by ref, so FindSeason may change the local copy; the stored
                        // seasonId is not affected.
                        Season season = this.careerDB.FindSeason(ref seasonId);
                        if (season != null)
                            season.SetEventsCompleted(userEvent.events);
                    }
                }
            }
        }
    }
    /// <summary>
    /// True only when every licence is completed and each completed licence has at least as many
    /// Gold courses as completed courses.
    /// </summary>
    public bool AllLicensesGold()
    {
        if (!this.AllLicensesCompleted())
            return false;
        foreach (KeyValuePair<VehicleClass, UserLicense> license in this.userLicenses)
        {
            UserLicense userLicense = license.Value;
            if (userLicense.completed)
            {
                int goldCourseCount = 0;
                for (int index = 0; index < userLicense.courses.Count; ++index)
                {
                    UserLicenseCourse course = userLicense.courses[index];
                    if (course.FindBestCup() == CupType.Gold)
                        ++goldCourseCount;
                }
                if (goldCourseCount < userLicense.completedCourseCount())
                    return false;
            }
        }
        return true;
    }
    public bool AllSeasonsCompleted()
    {
        int completedCount = 0;
        for (int index = 0; index < this.seasons.Length; ++index)
        {
            if (this.seasons[index].completed)
                ++completedCount;
        }
        return completedCount >= this.seasons.Length;
    }
    public bool AllLicensesCompleted()
    {
        int completedCount = 0;
        for (int index = 0; index < this.licenseDB.licenses.Count; ++index)
        {
            if (this.licenseDB.licenses[index].completed)
                ++completedCount;
        }
        return completedCount >= this.licenseDB.licenses.Count;
    }
    public bool UserHasLicense(VehicleClass m_vehicleClass)
    {
        License license = GameManager.Instance.licenseDB.FindLicense(m_vehicleClass);
        if (license != null)
            return license.completed;
        // A vehicle class with no licence in the DB counts as licensed.
        return true;
    }
    public float GetCourseScore(VehicleClass m_vehicleClass, int courseInd)
    {
        if (!this.userLicenses.ContainsKey(m_vehicleClass))
            return 0.0f;
        return this.userLicenses[m_vehicleClass].GetCourseScore(courseInd);
    }
    bool IsLicenseCompleted(VehicleClass vClass)
    {
        if (!this.userLicenses.ContainsKey(vClass))
            return false;
        return this.userLicenses[vClass].completed;
    }
    public UserLicense FindUserLicense(VehicleClass vClass)
    {
        if (this.userLicenses.ContainsKey(vClass))
            return this.userLicenses[vClass];
        return null;
    }
    public int GetFinishedCourseCount(VehicleClass vClass)
    {
        UserLicense userLicense = this.FindUserLicense(vClass);
        if (userLicense == null)
            return 0;
        return userLicense.completedCourseCount();
    }
    void GetLocalLicenses()
    {
        if (ES2.Exists("licenses"))
        {
            using (ES2Reader reader = ES2Reader.Create("licenses"))
            {
                this.userLicenses = reader.ReadDictionary<VehicleClass, UserLicense>();
                if (this.userLicenses.Count != 0)
                {
                    foreach (KeyValuePair<VehicleClass, UserLicense> entry in this.userLicenses)
                        this.licenseDB.SetCompleted(entry.Value);
                }
            }
        }
    }
    /// <summary>
    /// True only after ResetProfile has written the "resetlendi" flag.
    /// </summary>
    bool isProfileResetted
    {
        get
        {
          return ES2.Exists("resetlendi") && ES2.Load<bool>("resetlendi");
        }
    }
    public void GetLocalInvites()
    {
        if (ES2.Exists("davetler"))
        {
            using (ES2Reader reader = ES2Reader.Create("davetler"))
                this.invites = reader.ReadList<string>();
        }
    }
    void GetLocalProfile()
    {
        if (ES2.Exists("Profil"))
        {
            using (ES2Reader reader = ES2Reader.Create("Profil"))
                profile = reader.Read<UserProfile>();
        }
        else
        {
            // On first run a random profile is created on this device and saved straight away, so
            // later launches read it from storage.
            this.profile.Create(Custom.RandomUser(), SystemInfo.deviceUniqueIdentifier);
            SaveLocalProfile();
        }
    }
    void GetLocalFinance()
    {
        if (ES2.Exists("Finans"))
        {
            using (ES2Reader reader = ES2Reader.Create("Finans"))
                finance = reader.Read<UserFinance>();
        }
        else
        {
            this.finance = new UserFinance(this.defaultMoney, this.defaultGold);
            this.SaveLocalFinance();
        }
    }
    void GetLocalVehicleInventory()
    {
        if (ES2.Exists("Araclar"))
        {
            using (ES2Reader reader = ES2Reader.Create("Araclar"))
            {
                this.vehicleInventory = reader.Read<VehicleInventory>();
                for (int index = 0; index < this.vehicleInventory.vehicles.Count; ++index)
                {
                    UserVehicle vehicle = this.vehicleInventory.vehicles[index];
                    Vehicle vehicleById = GameManager.Instance.GetVehicleById(vehicle.vehicleId);
                    // The licensed flag is not trusted from storage; it is worked out again from
                    // the loaded licences, so GetLocalLicenses must run first, as it does in
                    // OnUserBaseAwake.
                    vehicle.licensed = vehicleById != null && this.IsLicenseCompleted(vehicleById.vehicleClass);
                    // An index of -1 means no upgrade; otherwise the shared vehicleDB specs are
                    // changed to match this vehicle's last upgrade.
                    if (vehicle.lastUpgradeInd > -1)
                        this.vehicleDB.UpdateSpecs(vehicle.vehicleId, vehicle.lastUpgradeInd);
                }
            }
        }
    }
    /// <summary>
    /// Adds a newly owned vehicle with all free stickers and colours. A free sticker is preferred
    /// as the starting paint, then a free colour; with neither, the paint stays Color with an empty
    /// selection. The inventory is not saved here.
    /// </summary>
    public void AddVehicleToInventory(Vehicle car)
    {
        if (car == null || string.IsNullOrEmpty(car.vehicleId))
            return;
        if (GameManager.Instance.HasVehicle(car.vehicleId))
            return;
        List<string> user_colors = new List<string>();
        for (int i = 0; i < car.colors.Length; i++)
        {
            if (car.colors[i].price.Equals(0))
                user_colors.Add(car.colors[i].id);
        }
        List<string> user_stickers = new List<string>();
        for (int i = 0; i < car.stickers.Length; i++)
        {
            if (car.stickers[i].price == 0)
                user_stickers.Add(car.stickers[i].id);
        }

        VehiclePaintStyle paintStyle = VehiclePaintStyle.Color;
        string selectedPaint = string.Empty;
        if (user_stickers.Count > 0)
        {
            paintStyle = VehiclePaintStyle.Sticker;
            selectedPaint = user_stickers[0];
        }
        else if(user_colors.Count>0)
        {
            paintStyle = VehiclePaintStyle.Color;
            selectedPaint = user_colors[0];
        }

        UserVehicle user_vehicle = new UserVehicle(car.vehicleId ,-1,car.level, user_stickers, user_colors, paintStyle, selectedPaint);
        vehicleInventory.vehicles.Add(user_vehicle);
    }
    public void GetLocalOptions()
    {
        if (ES2.Exists("Ayarlar"))
        {
            using (ES2Reader reader = ES2Reader.Create("Ayarlar"))
                this.options = reader.Read<UserOptions>();
        }
        else
        {
            this.options.Clone(this.defaultOptions);
            // The first-run screen size is kept as the original resolution.
            this.options.orgScreenSize = new int[2];
            this.options.orgScreenSize[0] = Screen.width;
            this.options.orgScreenSize[1] = Screen.height;
            this.SaveLocalOptions();
        }
    }
    void GetLocalStatics()
    {
        if (ES2.Exists("Istatistik"))
        {
            using (ES2Reader reader = ES2Reader.Create("Istatistik"))
                this.statics = reader.Read<UserStatics>();
        }

    }
    void GetEventRanks()
    {
        if (ES2.Exists("EtkinlikRank"))
        {
            using (ES2Reader reader = ES2Reader.Create("EtkinlikRank"))
                this.userEventRanks = reader.ReadList<UserEventRank>();
        }
    }
    /// <summary>
    /// Reloads from storage on every call, so ranks added but not yet saved would be dropped;
    /// AddEventRank saves straight away.
    /// </summary>
    public bool HasEventRank(string m_eventId, int m_rank)
    {
        GetEventRanks();
        if (this.userEventRanks == null || this.userEventRanks.Count == 0)
            return false;
        for (int i = 0; i < this.userEventRanks.Count; ++i)
        {
            if (this.userEventRanks[i].eventId == m_eventId && this.userEventRanks[i].rank == m_rank)
                return true;
        }
        return false;
    }
    public void AddEventRank(string m_eventId, int m_rank)
    {
        this.userEventRanks.Add(new UserEventRank(m_eventId, m_rank));
        SaveLocalEventRanks();
    }
    public void GetLocalFrees()
    {
        if (ES2.Exists("bedavalar"))
        {
            using (ES2Reader reader = ES2Reader.Create("bedavalar"))
                usedFreeProducts = reader.ReadList<int>();
        }
    }
    void GetLocalAchievements()
    {
        if (ES2.Exists("Basarimlar"))
        {
            using (ES2Reader reader = ES2Reader.Create("Basarimlar"))
                userAchievements = reader.ReadList<string>();
            RefreshAchievements();
        }
    }
    long GetLastServicesSync()
    {
        if (ES2.Exists("LastServicesSync"))
        {
            using (ES2Reader reader = ES2Reader.Create("LastServicesSync"))
                return reader.Read<long>();
        }
        return 0;
    }
    public void GetRemoteUser()
    {
        if (ES2.Exists("UzakProfili"))
        {
            using (ES2Reader reader = ES2Reader.Create("UzakProfili"))
            {
                remoteUser = reader.Read<RemoteUser>();
                remoteDataSummary.FromRemoteUser(remoteUser);
            }
        }
    }
    /// <summary>
    /// Deletes every saved key, clears the completion flags held in licenseDB and careerDB, writes
    /// new defaults and reloads through OnUserBaseAwake, then gives the default vehicle as on a
    /// first run. Any pending return to the menu is cancelled so that only one is queued.
    /// </summary>
    public void ResetProfile()
    {
        CancelInvoke(gobackToMenu);
        GameManager.Instance.ShowLoadingScreen(new string[] { "Deleting data...", "Creating new profile..." });
        social.Logout(SocialMediaName.GameServices);
        ES2.Delete("Basarimlar");
        ES2.Delete("bedavalar");
        ES2.Delete("Profile_GS");
        ES2.Delete("sonAdCheck");
        ES2.Delete("LastServicesSync");
        ES2.Delete("LastDownloadSummary");
        ES2.Delete("Etkinlikler");
        ES2.Delete("Finans");
        ES2.Delete("Arkadaslar");
        ES2.Delete("EtkinlikRank");
        ES2.Delete("Profil");
        ES2.Delete("Istatistik");
        ES2.Delete("Araclar");
        ES2.Delete("UzakProfili");
        ES2.Delete("licenses");
        ES2.Delete("oduller");
       // The cleared licences and events are saved straight away so the reload in OnUserBaseAwake
       // finds them empty rather than missing.
       this.userLicenses = new Dictionary<VehicleClass, UserLicense>();
        SaveLocalLicenses();
        foreach (License license in this.licenseDB.licenses)
        {
            license.completed = false;
            foreach (LicenseCourse course in license.courses)
                course.completed = false;
        }

        this.userEvents = new List<UserEvent>();
        SaveLocalEvents();

        foreach(Season seas in careerDB.m_seasons)
        {
            seas.completed = false;
            foreach (CareerEvent careerevent in seas.careerEvents)
                careerevent.completed = false;
        }

        this.userEventRanks = new List<UserEventRank>();
        SaveLocalEventRanks();
        this.remoteUser = new RemoteUser();
        profile = new UserProfile();
        this.profile.Create(Custom.RandomUser(), SystemInfo.deviceUniqueIdentifier);
        finance = new UserFinance(defaultMoney,defaultGold);
        this.SaveLocalFinance();
        vehicleInventory = new VehicleInventory();
        this.vehicleInventory.currentVehicleId = string.Empty;
        this.vehicleInventory.vehicles = new List<UserVehicle>();
        this.SaveLocalVehicleInventory();
        this.usedFreeProducts = new List<int>();
        this.SaveLocalFrees();
        // Reloads all state from the files just written so the in-memory objects match storage.
        OnUserBaseAwake();
        GameManager.Instance.GiveDefaultVehicle();
        ES2.Save(true, "resetlendi");
        Invoke(gobackToMenu, 3f);
    }
    void GoBackToMenu()
    {
        MenuManager.Instance.GoBack();
        TopMsgUI.Instance.Message(TopMsgType.Info, "OKAY", "Your game data has been deleted.");
    }
    public void SaveDrivingAssist()
    {
        using (ES2Writer writer=ES2Writer.Create("AssistAcKapa"))
        {
            writer.Write(this.drivingAssistActive);
            writer.Save();
        }
    }
    void SaveLocalEventRanks()
    {
        using (ES2Writer writer = ES2Writer.Create("EtkinlikRank"))
        {
            writer.Write<UserEventRank>(this.userEventRanks);
            writer.Save();
        }
    }
    public void ClaimDailyReward(string rewardId)
    {
        // Dictionary.Add throws if rewardId has already been claimed.
        this.userDailyRewards.Add(rewardId, Custom.UtcTimestampNow());
        this.SaveLocalDailyRewards();
    }
    public void SaveLocalDailyRewards()
    {
        using (ES2Writer writer = ES2Writer.Create("oduller"))
        {
            writer.Write(this.userDailyRewards);
            writer.Save();
        }
    }
    /// <summary>
    /// Events are grouped by season, with one UserEvent for each seasonId; the first event of a new
    /// season creates its entry.
    /// </summary>
    public void CompleteEvent(string seasonId, string eventId)
    {
        bool has = false;
        for (int i = 0; i < this.userEvents.Count; ++i)
        {
            if (this.userEvents[i].seasonId==seasonId)
            {
                has = true;
                this.userEvents[i].CompleteEvent(eventId);
                break;
            }
        }
        if (!has)
        {
            UserEvent userEvent = new UserEvent();
            userEvent.seasonId = seasonId;
            userEvent.CompleteEvent(eventId);
            this.userEvents.Add(userEvent);
        }
        Season season = this.careerDB.FindSeason(ref seasonId);
        if (season != null)
            season.SetEventCompleted(eventId);
        SaveLocalEvents();
    }
    /// <summary>
    /// Adds or replaces the course result, then checks completion against the number of courses in
    /// the licence DB. Returns whether the licence is now complete.
    /// </summary>
    public bool LicenseCoursePassed(VehicleClass m_vehicleClass, int m_courseIndex, float m_score, CupType m_cupType, bool m_wonCup)
    {
        UserLicense userLicense = this.FindUserLicense(m_vehicleClass);
        UserLicenseCourse userCourse = new UserLicenseCourse(m_courseIndex, m_score, m_cupType, m_wonCup);
        if (userLicense == null)
        {
            userLicense = new UserLicense(m_vehicleClass);
            userLicense.AddCourse(userCourse);
            this.userLicenses.Add(m_vehicleClass, userLicense);
        }
        else
        {
            // An already completed course index is replaced, not added again.
            if (userLicense.IsCourseCompleted(m_courseIndex))
                userLicense.UpdateCourse(userCourse);
            else
                userLicense.AddCourse(userCourse);
            this.userLicenses[m_vehicleClass] = userLicense;
        }
        bool completed = userLicense.CheckCompleted(this.licenseDB.GetLicenseCourseCount(m_vehicleClass));
        this.licenseDB.SetCompleted(userLicense);
        this.SaveLocalLicenses();
        return completed;
    }
    public void SaveLocalLicenses()
    {
        using (ES2Writer writer = ES2Writer.Create("licenses"))
        {
            writer.Write(this.userLicenses);
            writer.Save();
        }
    }
    public void AddInvite(string inviteId)
    {
        if (!this.invites.Contains(inviteId))
            this.invites.Add(inviteId);
    }
    public void RemoveInvite(string inviteId)
    {
        if (this.invites.Contains(inviteId))
            this.invites.Remove(inviteId);
    }
    public void SaveLocalInvites()
    {
        using (ES2Writer writer = ES2Writer.Create("davetler"))
        {
            writer.Write(this.invites);
            writer.Save();
        }
    }
    public void SaveLocalProfile()
    {
        using (ES2Writer writer = ES2Writer.Create("Profil"))
        {
            writer.Write<UserProfile>(this.profile);
            writer.Save();
        }
    }
    public void SaveLocalFinance()
    {
        using (ES2Writer writer = ES2Writer.Create("Finans"))
        {
            writer.Write(this.finance);
            writer.Save();
        }
    }
    public void SaveLocalVehicleInventory()
    {
        using (ES2Writer writer = ES2Writer.Create("Araclar"))
        {
            writer.Write(this.vehicleInventory);
            writer.Save();
        }
    }
    public void SaveLocalStatics()
    {
        using (ES2Writer writer = ES2Writer.Create("Istatistik"))
        {
            writer.Write(this.statics);
            writer.Save();
        }
    }
    public void SaveLocalOptions()
    {
        using (ES2Writer writer=ES2Writer.Create("Ayarlar"))
        {
            writer.Write(this.options);
            writer.Save();
        }
    }
    public void SaveLocalAchievements()
    {
        using (ES2Writer writer = ES2Writer.Create("Basarimlar"))
        {
            writer.Write<string>(this.userAchievements);
            writer.Save();
        }
    }
    void UpdateLastServicesSync()
    {
        using (ES2Writer writer = ES2Writer.Create("LastServicesSync"))
        {
            writer.Write(Custom.UtcTimestampNow());
            writer.Save();
        }
    }
    void SaveRemoteUser()
    {
        using (ES2Writer writer = ES2Writer.Create("UzakProfili"))
        {
            writer.Write<RemoteUser>(this.remoteUser);
            writer.Save();
        }
    }
    public void AddLocalFreeProduct(MarketBedava bedava)
    {
        // Enum.Parse throws if enumTip names no FreeOperation value.
        int freeOperation = (int)Enum.Parse(typeof(FreeOperation), bedava.enumTip);
        if (!this.usedFreeProducts.Contains(freeOperation))
        {
            this.usedFreeProducts.Add(freeOperation);
            SaveLocalFrees();
        }
    }
    void SaveLocalFrees()
    {
        using (ES2Writer writer = ES2Writer.Create("bedavalar"))
        {
            writer.Write(this.usedFreeProducts);
            writer.Save();
        }
    }
    void SaveLocalEvents()
    {
        using (ES2Writer writer = ES2Writer.Create("Etkinlikler"))
        {
            writer.Write<UserEvent>(this.userEvents);
            writer.Save();
        }
    }
    public bool CanUseFreeProduct(MarketBedava m_free)
    {
        int freeOperation = (int)Enum.Parse(typeof(FreeOperation), m_free.enumTip);
        return !this.usedFreeProducts.Contains(freeOperation);
    }
    public void UpdateStatics(Type m_mode, string m_track, RuntimeStat m_gameResults)
    {
        // The mode argument is not passed on; UpdateStats always receives null for it.
        this.statics.UpdateStats(null, m_track, m_gameResults);
        this.SaveLocalStatics();
    }

    public bool IsServerLoggedIn()
    {
        return profile.client_id != 0;
    }
    public bool IsServiceLoggedIn()
    {
        return social.isServiceLoggedIn;
    }
    public bool IsGsLoggedIn()
    {
        return social.isGSLoggedIn;
    }
    public void LogoutService(SocialMediaName _media = SocialMediaName.GameServices)
    {
        social.Logout(_media);
    }
    /// <summary>
    /// Only saves the profile; client_id stays, so IsServerLoggedIn is unchanged.
    /// </summary>
    public void LogoutServer()
    {
        SaveLocalProfile();
    }
    public void Login(SocialMediaName media, Action loginAction = null, Action syncAction = null)
    {
        Custom.DebugLog("LOGIN " + media.ToString() + " CAGRILDI. loginInprogress: " + loginInProgress, Custom.DebugType.None);
        // Guards against overlapping logins; every exit path of the login chain must set
        // loginInProgress back to false, or later Login calls return at once.
        if (loginInProgress)
        {
            return;
        }
        loginInProgress = true;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "Connecting to server...", string.Empty, 0.9f, true, 20f);
        if (media.Equals(SocialMediaName.GameServices))
        {
            // Leaderboard scores are reconciled at most once per servicesSyncTime, measured from
            // the timestamp written by UpdateLastServicesSync.
            gameServices.shouldSyncServices = Custom.IsPassTime(GetLastServicesSync(), servicesSyncTime);
            gameServices.shouldGetFriends = false;
        }

        // The service login runs on its own; the coroutine below polls until it reports finished,
        // then decides whether to go on to the server login.
        social.Login(media);//servis logine baslamak icin
        StartCoroutine(CheckIfServiceLoginFinished(media, loginAction, syncAction));
    }
    private IEnumerator CheckIfServiceLoginFinished(SocialMediaName media, Action loginAction = null, Action syncAction = null)
    {
        yield return new WaitUntil(() =>
        {
            return social.isLoginFinished(media);
        });
        bool baglandikMi = social.isLoggedIn(media);//is logged in ise sunucuya bildir, login atildiginda session alsin diye
        Custom.DebugLog(string.Format("{0} LOGIN BITTI BAGLANDIK MI? {1}",media, baglandikMi), Custom.DebugType.None);
        if (Delegates.OnServiceLoggedIn != null)
        {
            Delegates.OnServiceLoggedIn(media, social.isLoggedIn(media));//sosyal medya basarili giris olayinda abone olunanlara bildir.
        }
        if (baglandikMi)
        {
            if (loginAction != null)
                loginAction();
            // SyncScores runs synchronously here, before RemoteLogin starts, so scoresSyncing is
            // already set when RemoteLogin reaches its wait.
            if (gameServices.shouldSyncServices)
            {
                SyncScores();
            }
            loginCoroutine = RemoteLogin(social.serviceProfile(media), media, syncAction);
            StartCoroutine(loginCoroutine);

        }
        else
        {
            if (Delegates.OnSomethingLoading != null)
                Delegates.OnSomethingLoading(false, string.Empty ,string.Empty);
            // The game service login attempt is aborted after the flag is cleared, so Login can be
            // called again.
            loginInProgress = false;//IsLoginInProgress'i false yapalim ama not: gameservices referansi yapmasak bile diğer sosyal medya accountlar için kodlar bu yüzden duruyor.
            gameServices.AbortLogin();

        }
    }
    private void RefreshAchievements()
    {
        for (int i = 0; i < achievementsDB.achievements.Count; i++)
        {
            Achievement a = achievementsDB.achievements[i];
            a.completed = userAchievements.Contains(a.achievementId);
            if (achievementsDB.achievementById.ContainsKey(a.achievementId))
                achievementsDB.achievementById[a.achievementId].completed = a.completed;

        }
    }
    /// <summary>
    /// Merges each game-service leaderboard score into the local best for every track that uses
    /// that leaderboard. Lap times are kept when lower and drift scores when higher. When the local
    /// score is the better one it is submitted back to the service.
    /// </summary>
    private void SyncScores()//Rankları server ile sync et
    {
        Custom.DebugLog("SKOR SENKRONİZASYONU YAPILACAK", Custom.DebugType.GameServices);
        Delegates.OnSomethingLoading(true, "Updating your account...Please wait...", string.Empty, 0.9f, true, 4f);
        scoresSyncing = true;
        try
        {
            //en iyi skorlarimizla kiyaslayip buna give etmek icin yapiyoruz.
            UpdateLastServicesSync();
            gameServices.isScoresCallFinished = true;

            foreach (KeyValuePair<string, long> score in gameServices.playerLeaderScores)
            {
                long gsScore = score.Value;

                foreach (Track track in tracks)
                {
                    RuntimeStat localScore = new RuntimeStat();
                    if (track.HasLeaderboard(score.Key))
                    {
                        ScoreType localScoreType = track.GetLeaderboardScoreType(score.Key);
                        float localBestScore = statics.GetBestScore(localScoreType, track.sceneName);
                        Custom.DebugLog(string.Format("LEADERBORD BULUNDU TRACK: {0}, en iyi skor: {1}, skor tipi: {2}", track.sceneName, localBestScore, localScoreType), Custom.DebugType.GameServices);
                        switch (localScoreType)
                        {
                            case ScoreType.TimeTrial:
                                // Local lap times are seconds as float and leaderboard values are
                                // long milliseconds; Time2Long converts to the leaderboard unit,
                                // and the division by 1000 below converts back. For example, 72.5
                                // s becomes 72500 and then 72.5 again.
                                long localScoreLong = Custom.Time2Long(localBestScore);
                                // A zero means there is no local time, so the leaderboard value is
                                // taken as is; it is not compared, because zero would otherwise
                                // count as the best time.
                                if (localScoreLong == 0)//local skor 0 ise, server skoru bizim skorumuz
                                {
                                    localScoreLong = gsScore;
                                }
                                else
                                {
                                    if (gsScore != 0 && gsScore < localScoreLong)//server'daki skor bizimkinden iyi ise, onu kaydet, biz de bu skoru kaydedeceğiz.
                                    {
                                        Custom.DebugLog("GS skor daha iyi: " + gsScore, Custom.DebugType.GameServices);
                                        localScoreLong = gsScore;
                                    }
                                    else//bizim skor daha iyi degilse, bizimki zaten daha iyi, servera da bunu giriyoruz.
                                    {
                                        Custom.DebugLog("Local skor daha iyi: " + localScoreLong, Custom.DebugType.GameServices);
                                        gameServices.SubmitScore(localScoreLong, score.Key);
                                    }
                                }

                                // Only a positive time is written back; a zero bestLapTime is
                                // passed on to UpdateStatics unchanged.
                                if (localScoreLong > 0)
                                {
                                    localScore.bestLapTime = localScoreLong / 1000f;
                                    Custom.DebugLog("En iyi skor bulundu " + localScore.bestLapTime, Custom.DebugType.GameServices);
                                }
                                break;
                            case ScoreType.Drift:
                                // For drift, higher is better; a zero leaderboard value is treated
                                // as no score, and a zero local score is never submitted.
                                if(gsScore!=0 && gsScore > localBestScore)
                                {
                                    localScore.drift = gsScore;
                                }
                                else
                                {
                                    if(localBestScore!=0)
                                    {
                                        localScore.drift = localBestScore;
                                        gameServices.SubmitScore(Custom.ToUInt32(localBestScore), score.Key);
                                    }

                                }
                                break;
                        }

                        // Runs once for each matching track, even when neither branch set a value,
                        // so UpdateStats receives a RuntimeStat with default fields.
                        this.UpdateStatics(null, track.sceneName, localScore);
                    }
                }
            }
            scoresSyncing = false;
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
        }
        catch (Exception ex)
        {
            Custom.DebugLog("ScoreSync() hata olutsu: " + ex.Message, Custom.DebugType.None);
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            scoresSyncing = false;
            gameServices.isScoresCallFinished = true;
        }

    }
    /// <summary>
    /// Two-way merge: achievements completed on the service and known to achievementsDB are added
    /// locally, and locally held ones are sent to the service as completed.
    /// </summary>
    public void SyncAchievements()
    {
        Custom.DebugLog("SyncAchievements()", Custom.DebugType.GameServices);
        if (gameServices.allAchievements.Count > 0)
        {
            foreach (KeyValuePair<string, Achievement> pair in gameServices.allAchievements)
            {
                if (achievementsDB.achievementById.ContainsKey(pair.Key) && pair.Value.completed && !userAchievements.Contains(pair.Key))
                {
                    Custom.DebugLog("ACHIVEMENT KULLANICIYA EKLENECEK:" + pair.Key + " " + pair.Value.title, Custom.DebugType.GameServices);
                    userAchievements.Add(pair.Key);
                }
                else if (userAchievements.Contains(pair.Key))
                {
                    Custom.DebugLog("ACHIVEMENT AÇILACAK:" + pair.Key + " " + pair.Value.title, Custom.DebugType.GameServices);
                    pair.Value.completed = true;
                    gameServices.CompleteAchievement(pair.Key, false);
                }
            }
        }
        SaveLocalAchievements();
        RefreshAchievements();
    }

    private IEnumerator RemoteLogin(ServiceUserProfile _serviceProfile, SocialMediaName _media, Action syncAction = null)//SERVER Login
    {

        bool girisYapildi = this.IsGsLoggedIn();
        if (!girisYapildi)
        {
            if (Delegates.OnSomethingLoading != null)
                Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            loginInProgress = false;
            Custom.DebugLog("RemoteLogin () Durduruldu, hicbir servise girmedi", Custom.DebugType.ServerLogin);
            yield break;
        }

        string serviceUserId = profile.gs_id;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "Processing...Please wait...", string.Empty, 0.9f, false, 5f);
        //Zaten server ile baglantisini yapmis olsun mu?
        if (this.IsServerLoggedIn() && !string.IsNullOrEmpty(serviceUserId) && !Custom.IsPassTime(profile.last_sync, serverSyncTime))
        {
            loginInProgress = false;
            if (Delegates.OnSomethingLoading != null)
                Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            Custom.DebugLog("sunucuya baglanmayacagiz, sync suresi dolmadi.", Custom.DebugType.ServerLogin);
            yield break;
        }
        if (_media == SocialMediaName.GameServices)
        {

            if (string.IsNullOrEmpty(_serviceProfile.email))
            {
                gameServices.TryGetEmail();
                _serviceProfile.email = gameServices.profile.email;
            }

            // A device profile already bound to a different game-service player is refused; the
            // user has to sign in with the stored account or reset the profile.
            if (!string.IsNullOrEmpty(profile.gs_id) && !profile.gs_id.Equals(_serviceProfile.playerId))
            {
                string ServicePlayerName = string.Empty;
                if (!string.IsNullOrEmpty(profile.gs_username))
                    ServicePlayerName = profile.gs_username;
                if (!string.IsNullOrEmpty(ServicePlayerName))
                {
                    TopMsgUI.Instance.Message(TopMsgType.Error, "LOGIN ERROR", "You must login as %rep_me0% or reset you profile.", ServicePlayerName);
                }
                loginInProgress = false;
                if (Delegates.OnSomethingLoading != null)
                    Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
                yield break;
            }
            else
            {
                // Copies the service username only when no gs_username is stored yet and the ids
                // match or none is stored.
                if ((string.IsNullOrEmpty(profile.gs_id) || profile.gs_id.Equals(_serviceProfile.playerId)) && string.IsNullOrEmpty(profile.gs_username) && !string.IsNullOrEmpty(_serviceProfile.username))
                {
                    profile.gs_username = _serviceProfile.username;
                }

            }
        }

        // Waits for SyncScores to finish so the login form is built after the local statistics
        // have been updated with the leaderboard scores.
        yield return new WaitWhile(() => this.scoresSyncing);
        Custom.DebugLog("RemoteLogin () Cagirildi", Custom.DebugType.ServerLogin);
        ServerForm form = new ServerForm();
        form.AddField("client_id", profile.client_id);
        form.AddField("gs_id", profile.gs_id);
        form.AddField("device_id", profile.device_id);
        form.AddField("service_profile", _serviceProfile);
        form.AddField("source", _media.ToString());
        form.AddField("v", this.appVersion);
        form.AddField("bundle", this.bundle);

        WWWForm _form = new WWWForm();
        _form.AddField("data", form.GetForm());
        _form.AddField("token", form.GetToken(serverSignature));

        // Posts a single "data" field plus a "token" computed from the same form and
        // serverSignature, so the token must be generated after every field has been added.
        var request = UnityWebRequest.Post( "https://game-server.example/Profile/user_login.php", _form);

        yield return request.Send();

        if (CheckWWError(request, Custom.DebugType.ServerLogin, true))
        {
            loginInProgress = false;
            // Stops through the stored loginCoroutine reference, which is the same enumerator this
            // method is running in.
            StopCoroutine(loginCoroutine);
            yield break;
        }

        ServerResponse serverResponse = GetServerResponseObj(request.downloadHandler.text);
        if (serverResponse == null)
        {
            Custom.DebugLog("SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.ServerLogin);
            loginInProgress = false;
            StopCoroutine(loginCoroutine);
            yield break;
        }

            var response = serverResponse.data;
            if (!CheckServerHandshake(ref serverResponse, Custom.DebugType.ServerLogin))
            {
                loginInProgress = false;
                StopCoroutine(loginCoroutine);
                yield break;
            }
        // Decided before the server profile replaces the local one; only a client that had no
        // client_id before this login goes on to the first Read sync below.
        bool goToSync = !IsServerLoggedIn();
        UserProfile serverProfile = new UserProfile();
        object server_profile = null;
        if (response.TryGetValue("profile", out server_profile))
        {
            serverProfile = Json.decodeObject<UserProfile>(server_profile);
        }

        // A missing or zero client_id in the response leaves the local profile untouched, so
        // IsServerLoggedIn stays false and the next login tries again.
        if (serverProfile != null && serverProfile.client_id != 0)
        {
            // The server profile replaces the local one wholesale, but last_sync is kept from the
            // device so the serverSyncTime throttle in RemoteLogin is not reset by the server's
            // copy.
            long sync = profile.last_sync;
            profile = serverProfile;
            profile.last_sync = sync;
            if (Delegates.OnLoggedIn != null)
            {
                Delegates.OnLoggedIn(true);
            }
            SaveLocalProfile();

        }

        loginInProgress = false;

        yield return null;

        if (goToSync)
        {
            SendSyncServer(ServerSyncType.Read, null, true, syncAction);
        }
        else if (Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
        }


    }

    public void GetRemoteProgress(Action m_action)
    {
        SendSyncServer(ServerSyncType.Read, null, false, m_action);
    }
    public void SendSyncServer(ServerSyncType syncType, SyncDataType[] syncDataTypes, bool ilkGiris = false, Action m_action = null)
    {
        StartCoroutine(this.SyncServer(syncType, syncDataTypes, ilkGiris, m_action));
    }
    /// <summary>
    /// Sends the chosen parts of local progress to the server and stores the server's copy in
    /// remoteUser. Local progress is not overwritten here; OverrideProgress does that.
    /// </summary>
    private IEnumerator SyncServer(ServerSyncType syncType, SyncDataType[] syncDataTypes, bool ilkGiris = false, Action syncAction = null)
    {
        // A client_id of 0 means the server login has not completed, so nothing is sent.
        if (!IsServerLoggedIn())
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            Custom.DebugLog("KULLANICI GiRiS YAPMAMIS", Custom.DebugType.ServerSync);
            yield break;
        }
        if (syncDataTypes == null)
        {
            // A null list means send everything.
            syncDataTypes = new[] { SyncDataType.All };
        }

        ServerForm form = new ServerForm();
        form.AddField("profile", profile);
        List<SyncDataType> tolist = new List<SyncDataType>(syncDataTypes);
        if (tolist.Contains(SyncDataType.All) || tolist.Contains(SyncDataType.Finance))
            form.AddField("finance", finance);
        if (tolist.Contains(SyncDataType.All) || tolist.Contains(SyncDataType.Vehicles))
            form.AddField("vehicle_inventory", vehicleInventory);
        if (tolist.Contains(SyncDataType.All) || tolist.Contains(SyncDataType.Statics))
            form.AddField("statics", statics);
        if (tolist.Contains(SyncDataType.All) || tolist.Contains(SyncDataType.Events))
            form.AddField("events", userEvents);
        if (tolist.Contains(SyncDataType.All) || tolist.Contains(SyncDataType.EventRanks))
            form.AddField("eventRanks", userEventRanks);
        if (tolist.Contains(SyncDataType.All) || tolist.Contains(SyncDataType.Licenses))
        {
            List<UserLicense> licenseList = userLicenses.Values.ToList();
            form.AddField("licenses", licenseList);
        }

            form.AddField("s", Custom.ToString(syncType, false, false));
        form.AddField("v", this.appVersion);
        form.AddField("bundle", this.bundle);

        WWWForm _form = new WWWForm();
        _form.AddField("data", form.GetForm());
        _form.AddField("token", form.GetToken(serverSignature));

        var request = UnityWebRequest.Post( "https://game-server.example/Profile/user_sync.php", _form);

        yield return request.Send();


        if (CheckWWError(request, Custom.DebugType.ServerSync))
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            StopCoroutine(SyncServer(syncType, syncDataTypes, ilkGiris, syncAction));
            yield break;
        }

        ServerResponse serverResponse = GetServerResponseObj(request.downloadHandler.text);
        if (serverResponse == null)
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            Custom.DebugLog("Sunucudan bos cevap geldi", Custom.DebugType.ServerSync);
            StopCoroutine(SyncServer(syncType, syncDataTypes, ilkGiris, syncAction));
            yield break;
        }

        var response = serverResponse.data;
        if (!CheckServerHandshake(ref serverResponse, Custom.DebugType.ServerSync))
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty);
            StopCoroutine(SyncServer(syncType, syncDataTypes, ilkGiris, syncAction));
            yield break;
        }
        // When the response has no finance, or it does not decode, the remote copy falls back to
        // the starting money and gold and not to the local values.
        UserFinance remoteFinance = new UserFinance();
        remoteFinance.money = defaultMoney;
        remoteFinance.gold = defaultGold;
       object responseFinance = null;
        if (response.TryGetValue("finance", out responseFinance))
        {
            UserFinance tempFinance = Json.decodeObject<UserFinance>(responseFinance);
            if (tempFinance != null)
            {
                remoteFinance = tempFinance;
            }
        }
        remoteUser.finance = remoteFinance;
        object responseVehicles = null;
        if (response.TryGetValue("vehicles", out responseVehicles))
        {
            VehicleInventory userVehicles = Json.decodeObject<VehicleInventory>(responseVehicles);
            remoteUser.vehicleInventory=userVehicles;
        }
        object remoteEvents = null;
        if(response.TryGetValue("events", out remoteEvents))
        {
            List<UserEvent> events = Json.decodeObject<List<UserEvent>>(remoteEvents);
            remoteUser.events = events;
        }
        object remoteEventRanks = null;
        if (response.TryGetValue("eventRanks", out remoteEventRanks))
        {
            List<UserEventRank> eventRanks = Json.decodeObject<List<UserEventRank>>(remoteEventRanks);
            remoteUser.eventRanks = eventRanks;
        }
        object remoteLicenses = null;
        if (response.TryGetValue("licenses", out remoteLicenses))
        {
            remoteUser.userLicenses = new Dictionary<VehicleClass, UserLicense>();
            List < UserLicense > licenses = Json.decodeObject<List<UserLicense>>(remoteLicenses);
            if (licenses!=null && licenses.Count!=0)
            {
                foreach(UserLicense license in licenses)
                {
                    remoteUser.userLicenses.Add(license.vehicleClass, license);
                }
            }
            else
                remoteUser.userLicenses = new Dictionary<VehicleClass, UserLicense>();
        }
        object responseStatics = null;
        if (response.TryGetValue("statics",out responseStatics))
        {
            UserStatics serverStatics = Json.decodeObject<UserStatics>(responseStatics);
            if (serverStatics != null)
            {
                remoteUser.statics = serverStatics;
            }
            else
                remoteUser.statics = new UserStatics();
            
        }
        object isDifferentObj = null;
        if (response.TryGetValue("diff_state", out isDifferentObj))
        {
            // The direct cast throws if diff_state arrives as anything but a boolean.
            remoteUser.isDifferent = (bool)isDifferentObj;
        }
        // When the server gives no profile with a display name, the local profile object itself is
        // used, so the two stay the same instance until one is replaced.
        if (remoteUser.profile == null || string.IsNullOrEmpty(remoteUser.profile.display_name))
            remoteUser.profile = profile;
        SaveRemoteUser();
        remoteDataSummary.FromRemoteUser(remoteUser);
        // Only a Write moves last_sync forward; a Read does not restart the login throttle.
        if (syncType == ServerSyncType.Write)
        {
            this.profile.last_sync = Custom.UtcTimestampNow();
            this.SaveLocalProfile();
        }

        
        if (syncAction != null)
        {
            syncAction();
        }
        Delegates.OnSomethingLoading(false, string.Empty, string.Empty);

        yield return null;
    }

    /// <summary>
    /// Replaces local progress with the last downloaded remote copy. When none is held, it first
    /// runs a Read sync and calls itself again when that finishes.
    /// </summary>
    public void OverrideProgress()
    {
        if(this.remoteUser==null || this.remoteUser.profile==null)
        {
            this.SendSyncServer(ServerSyncType.Read, null, false, OverrideProgress);
            return;
        }
        // Finance is always taken from the remote copy; after a sync without a finance entry this
        // sets the starting money and gold.
        this.finance = this.remoteUser.finance;
        this.SaveLocalFinance();
        GameManager.Instance.UpdateMoney(finance.money, PriceType.Money, Operation.Equal);
        if (this.remoteUser.statics!=null)
        {
            foreach (TrackStat stat in this.remoteUser.statics.trackStats)
            {
                RuntimeStat localScore = new RuntimeStat();
                localScore.bestLapTime = stat.stats.bestTime;
                localScore.drift = stat.stats.bestDrift;
                this.statics.UpdateStats(string.Empty, stat.track, localScore);
            }
            this.statics.allTimeStats.SetBestTime(this.remoteUser.statics.GetBestTime(null, string.Empty));
            this.statics.allTimeStats.SetDrift(this.remoteUser.statics.GetBestDrift(null, string.Empty));
            this.SaveLocalStatics();
        }
        // Empty remote lists and dictionaries are skipped so an empty server record does not wipe
        // local progress. Reloading afterwards reapplies completion flags to the seasons and the
        // licence DB.
        if (this.remoteUser.events!=null && this.remoteUser.events.Count!=0)
        {
            this.userEvents = this.remoteUser.events;
            this.SaveLocalEvents();
            this.GetLocalEvents();
        }
        if (this.remoteUser.eventRanks != null && this.remoteUser.eventRanks.Count != 0)
        {
            this.userEventRanks = this.remoteUser.eventRanks;
            this.SaveLocalEventRanks();
            this.GetEventRanks();
        }
        if(this.remoteUser.userLicenses!=null && this.remoteUser.userLicenses.Count!=0)
        {
            this.userLicenses = this.remoteUser.userLicenses;
            this.SaveLocalLicenses();
            this.GetLocalLicenses();
        }
        // The inventory is replaced only when the remote copy names a current vehicle.
        if (!string.IsNullOrEmpty(this.remoteUser.vehicleInventory.currentVehicleId))
        {
            vehicleInventory = this.remoteUser.vehicleInventory;
            this.SaveLocalVehicleInventory();
        }
        // The stamp goes on remoteUser.profile; when SyncServer reused the local profile object,
        // this is also the local profile.
        this.remoteUser.profile.last_sync = Custom.UtcTimestampNow();
        this.SaveRemoteUser();
    }
}

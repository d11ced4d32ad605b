/*
 * Provides app-wide hooks as static delegate fields. Code that reacts to an occurrence adds a
 * handler with +=, and code where it happens invokes the field. Each field stays null until a
 * handler is added, so invoking an empty one throws NullReferenceException unless the caller
 * checks first. Being static, every field is shared across all scenes and objects, and a handler
 * stays attached until it is removed with -=.
 */
using UnityEngine;

/// <summary>
/// All members are static, so they are reachable by type name without this component being placed
/// on any object.
/// </summary>
public class Delegates : MonoBehaviour
{
    public delegate void CollisionDelegate( Collision collision );
    public static LevelStateDelegate OnLevelStateChanged;
    public delegate void LevelStateDelegate( LevelState state );
    public static LapTriggerDelegate OnLapTriggered;
    public delegate void LapTriggerDelegate( int playerLaps, int levelLaps );
    public static BoolDelegate GarageStatusChangedEvent;
    /// <summary>
    /// One signature serves many separate fields, so handlers of one field never receive another's
    /// invocations. Invoking a field with several handlers calls them in the order they were added,
    /// and an exception in one skips the rest.
    /// </summary>
    public delegate void BoolDelegate( bool val );
    public static BoolDelegate OnGamePaused;
    public static BoolDelegate OnSoundtrackStateChanged;
    public static BoolDelegate OnCameraColorChanged;
    public static BoolDelegate OnCameraDOFChanged;
    public static BoolDelegate OnCameraBloomChanged;
    public static BoolDelegate OnCameraChanged;
    public static LoadingDelegate OnSomethingLoading;
    /// <summary>
    /// Defaults are filled in at the call site, so invoking with only true passes an empty
    /// localizeKey and replacement, panelAlpha 1, autoHide true and hideTime 5.
    /// </summary>
    public delegate void LoadingDelegate( bool isLoading, string localizeKey = "", string replacement = "", float panelAlpha = 1, bool autoHide = true, float hideTime = 5 );
    public static RecordingStateDelegate OnRecordingStateChanged;
    public delegate void RecordingStateDelegate( RecordingState state );
    public static BoolDelegate OnCarRefresh;

    public static WithoutParameterDelegate OnLevelSetted;
    public static WithoutParameterDelegate OnSyncCompleted;
    public static WithoutParameterDelegate OnChallengeStarted;
    public static WithoutParameterDelegate OnServerSyncCompleted;
    public static WithoutParameterDelegate OnResolutionChanged;

    public delegate void WithoutParameterDelegate();

    public static FloatDelegate OnVolumeChanged;
    public delegate void FloatDelegate( float val );

    public static StringDelegate OnMenuTitleChanged;
    public delegate void StringDelegate( string val );

    public static ReplayDelegate OnReplayStateChanged;
    public delegate void ReplayDelegate( ReplayState state );
    public static ReplayTimelineValueChanged OnReplayTimelineValueChanged;
    public delegate void ReplayTimelineValueChanged( ReplayState state, int recordingIndex );

    public static FinanceDelegate OnFinanceChanged;
    public delegate void FinanceDelegate( PriceType financeType );

    public static BoolDelegate OnMenuButtonClicked;
    public static BoolDelegate OnLeaderboardLoaded;
    public static BoolDelegate OnPlayerScoreLoaded;
    public static BoolDelegate OnGameServicesReady;

    public static AchievementCompleteDelegate OnAchievementCompleted;
    public delegate void AchievementCompleteDelegate( Achievement achievement );

    public static PurchaseDelegate OnPurchaseFinished;
    public delegate void PurchaseDelegate( PurchaseState state );

    public static BoolDelegate OnLoggedIn;

    public static ServiceLoginDelegate OnServiceLoggedIn;
    /// <summary>
    /// The service name is passed along with the result, so one handler can tell apart logins from
    /// several services.
    /// </summary>
    public delegate void ServiceLoginDelegate(SocialMediaName media, bool success);

    public delegate void GSDelegate( bool success );
    public static WithoutParameterDelegate PlayerWillFinishLevel;

    public static WithoutParameterDelegate OnAdWillDisplay;
    public static WithoutParameterDelegate OnFreeProductsRefreshed;
    
    public static OyunlarimizDelegate OyunlarimizButonGoster;
    public static OyunlarimizDelegate OyunlarimizBannerGoster;
    public delegate void OyunlarimizDelegate(BizimOyun oyun);

    public static CourseSelectDelegate OnCourseSelected;
    public delegate void CourseSelectDelegate(LicenseCourseObj courseObj);

    public static BoolDelegate PingPongBrake;
}

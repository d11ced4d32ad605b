/*
 * Static helpers for a Unity game: formatting times, scores and counts for display, cleaning and
 * comparing strings, hashing and encoding, and searching, creating or clearing objects in the
 * scene. Nothing here holds per-call state except two fixed strings; DebugLog alone reads outside
 * state, the debug flag on GameManager.Instance. Score display goes through ToScoreFormat, which
 * picks ToCurrency, Time2String, ToString or ToRank by score or mission type. TimeAgo turns a Unix
 * timestamp into a date with UtcTimestampToDate and builds its words with GetLocalizeStr, which
 * fills numbered placeholders in the key text and does no lookup.
 */
using System;
using System.Text;
using UnityEngine;
using Prime31;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Linq;

public class Custom
{


	private static string sifir = "0";

    public static string m = " M";

	/// <summary>
	/// Returned by the Time2String overloads in place of a time when the input is zero (or, for the
	/// float overload, negative).
	/// </summary>
	private const string bosZaman = "-:--.---";

	/// <summary>
	/// GetComponentsInChildren searches the whole subtree, so the result holds every descendant and
	/// not just direct children. Because it goes through a HashSet, the order of the array is not
	/// guaranteed.
	/// </summary>
	public static Transform[] GetChildren(Transform parent)
	{
		HashSet<Transform> set = new HashSet<Transform>(parent.GetComponentsInChildren<Transform>());
		set.Remove(parent);
		return set.ToArray();
	}



	/// <summary>
	/// Fractional seconds are dropped, for example 3725.8 gives 1 h 2 min 5 s, which is 3725.
	/// </summary>
	public static int Float2Time(float time)
	{
		TimeSpan span = TimeSpan.FromSeconds(time);
		return (span.Hours * (60*60)) + (span.Minutes * 60) + span.Seconds;

	}
	/// <summary>
	/// Takes seconds. Under an hour it shows milliseconds, so 90.5 gives "01:30.500"; from one hour
	/// up it shows H:MM:SS with no milliseconds.
	/// </summary>
	public static string Time2String(float time)
	{
		if(time <= 0 ){
			return bosZaman;
		}
		TimeSpan span = TimeSpan.FromSeconds(time);

		string times =string.Empty;
		if (span.Hours > 0) times = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
		else times = string.Format("{0:D2}:{1:D2}.{2:D3}", span.Minutes, span.Seconds, span.Milliseconds);

		return times;
	}


	/// <summary>
	/// Takes milliseconds, so 90500 gives 90.5 s and "01:30.500". Only exactly zero returns the
	/// placeholder.
	/// </summary>
	public static string Time2String(long longTime){
		

		if (longTime == 0) {
			return bosZaman;
		}


		float GameTime = longTime/1000f;

		System.TimeSpan span = System.TimeSpan.FromSeconds (GameTime);

		string times = string.Empty;
		if (span.Hours > 0)
			times = string.Format ("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
		else
			times = string.Format ("{0:D2}:{1:D2}.{2:D3}", span.Minutes, span.Seconds, span.Milliseconds);

		return times;

	}

	/// <summary>
	/// Same as the long overload but with an apostrophe after the first field, so 90500 gives
	/// "01'30.500". The value must convert to UInt32, which throws on negative input.
	/// </summary>
	public static string Time2String(System.Object objTime){
		long time = Custom.ToUInt32 (objTime);

		if (time == 0) {
			return bosZaman;
		}

	
		float GameTime = time/1000f;
	
		System.TimeSpan span = System.TimeSpan.FromSeconds (GameTime);
		
		string times = string.Empty;
		if (span.Hours > 0)
			times = string.Format ("{0:D2}\'{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
		else
			times = string.Format ("{0:D2}\'{1:D2}.{2:D3}", span.Minutes, span.Seconds, span.Milliseconds);

		return times;
	}

	/// <summary>
	/// Undoes the colon formats: "1:02:03" gives 3723 and "02:03" gives 123. Any other number of
	/// parts returns 0. A part that is not an integer makes Convert.ToInt32 throw.
	/// </summary>
	public static int String2Time(string text){

		string[] result = text.Split(':');
		if (result.Length == 3) {
			int hours = Convert.ToInt32(result[0]) * 60 * 60;
			int minute = Convert.ToInt32(result[1]) * 60;
			
			int seconds = Convert.ToInt32(result[2]) ;
			return hours + minute + seconds;
		}else if(result.Length == 2){
			int minute = Convert.ToInt32(result[0]) * 60;
			int seconds = Convert.ToInt32(result[1]) ;
			return minute + seconds;
		}else{
			return 0;
		}


	}



	/// <summary>
	/// Depth-first, checking a node before its children, so the first match in child order wins.
	/// With caseSens false, both names are lowercased before the comparison.
	/// </summary>
	public static Transform SearchHierarchyForBone(Transform current, string sname, bool caseSens = true)
	{

		string cName = current.name;

		if (!caseSens)  {
			sname = sname.ToLower();
			cName = cName.ToLower();
		}

		if (cName == sname) { 
			return current; 
		}

		for (var i = 0; i < current.childCount; ++i)
		{
			Transform found = SearchHierarchyForBone(current.GetChild(i),sname,caseSens);

			if (found != null) 
				return found;
		}
		return null;
	}

	/// <summary>
	/// ASCII encoding turns each non-ASCII character into '?', so for such input the hash differs
	/// from GetMd5Hash, which uses UTF-8.
	/// </summary>
	public static string Md5(string input){
		// Create a new instance of the MD5CryptoServiceProvider object.
		MD5 md5Hasher = MD5.Create();
		
		// Convert the input string to a byte array and compute the hash.
		byte[] data = System.Text.Encoding.ASCII.GetBytes(input);
		
		byte[] hash = md5Hasher.ComputeHash(data);
		
		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();
		
		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < hash.Length; i++)
		{
			// "x2" gives two lowercase hex digits per byte, so the result is always 32 characters.
			sBuilder.Append(hash[i].ToString("x2"));
		}
		
		// Return the hexadecimal string.
		return sBuilder.ToString();
	}

	public static long UtcTimestampNow()
	{
		// Whole seconds since 1970-01-01 UTC; the fraction is truncated by the cast.
		return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1,0,0,0)).TotalSeconds;
	}

	public static DateTime UtcTimestampToDate(long timestamp)
	{
		// The result has unspecified kind, but it represents UTC because the epoch and the added
		// seconds are both UTC.
		DateTime dtDateTime = new DateTime (1970, 1, 1, 0, 0, 0, 0);
		dtDateTime = dtDateTime.AddSeconds( timestamp );
		return dtDateTime;
	}

	public static bool IsPassTime(long checkTime, int passSeconds)
	{
		// True once at least passSeconds have elapsed since checkTime; checkTime = now - 300 with
		// passSeconds 300 gives true.
		return (Custom.UtcTimestampNow() - checkTime >= passSeconds);
	}

	public static string CtrlToSprite(int c)
	{
		// Any value outside 0 to 2, negatives included, falls to the last name.
		if (c == 0)
			return "SemiAutoControl";
		else if (c == 1)
			return "ManualControl";
		else if (c == 2)
			return "Gyro";
		else 
			return "GyroManual";
	}

	/// <summary>
	/// Only the uppercase Turkish letters are mapped. Lowercase ones pass to ToUpper unchanged, and
	/// its result depends on the current culture.
	/// </summary>
	public static string ReplaceTR(string str)
	{
		str = str.Replace ("Ş", "S");
		str = str.Replace ("Ğ", "G");
		str = str.Replace ("Ö", "O");
		str = str.Replace ("Ü", "U");
		str = str.Replace ("Ç", "C");
		str = str.Replace ("İ", "i");
		
		return str.ToUpper();
	}



	/// <summary>
	/// Returns null when the file is missing. Lines are joined with no separator, so all line
	/// breaks are lost.
	/// </summary>
	public static string ReadFile(string path)
	{
		if (!System.IO.File.Exists(path))
		{
			return null;
		}

		
		System.IO.StreamReader file = System.IO.File.OpenText(path);
		
		string line;
		string content = string.Empty;
		while( (line = file.ReadLine()) != null )
		{
			content += line;
		}
		file.Close();
		
		return content;
	}
	
	/// <summary>
	/// WriteLine adds a line terminator after content; ReadFile drops it again, so single-line
	/// content round-trips.
	/// </summary>
	public static void WriteFile(string filename, string content)
	{


		if (System.IO.File.Exists(filename))
		{
			System.IO.File.Delete(filename);
		}
		
		System.IO.StreamWriter fi = System.IO.File.CreateText(filename);
		
		fi.WriteLine(content);
		fi.Close();
	}

	/// <summary>
	/// Wraps the four lists under the keys pos, rot, wheel and particle, then hands the map to
	/// Json.encode.
	/// </summary>
	public static string ToJson(List<System.Object> pos, List<System.Object> rot, List<System.Object> wheelRot, List<System.Object> alphas)
	{
		Dictionary<string,System.Object> tmp = new Dictionary<string, object>();
		tmp.Add("pos", pos);
		tmp.Add("rot", rot);
		tmp.Add("wheel", wheelRot);
		tmp.Add("particle", alphas);
		return Json.encode(tmp);
	}

	public static string Vector3ToString(Vector3 vec)
	{
		// "F3" gives three decimals per component inside parentheses, the shape that ParseVector3
		// strips and splits.
		return vec.ToString("F3");
	}

	public static float ParseFloat(System.Object obj)
	{
		// A non-string argument throws InvalidCastException here, before the try. Null or
		// unparsable text is caught and yields 0.
		String str = (string)obj;
		float f = 0f;
		try {
			f = float.Parse(str);
		} catch {

		}
		
		return f;
	}

	public static Vector3 ParseVector3(System.Object obj)
	{

		String str = (string)obj;
		// Drops the first and last characters, the parentheses, then splits on commas; fewer than
		// three parts throws on indexing.
		String[] values = str.Substring(1, str.Length-2).Split(',');

		
		float x = float.Parse(values[0]);
		float y = float.Parse(values[1]);
		float z = float.Parse(values[2]);
		
		return new Vector3(x,y,z);
	}
	/// <summary>
	/// Null or empty input returns an empty string, and only the first character changes case.
	/// </summary>
	public static string Ucfirst(string s)
	{
		if (String.IsNullOrEmpty(s))
			return string.Empty;
		
		char[] a = s.ToCharArray();
		a[0] = char.ToUpper(a[0]);
		return new string(a);
	}

	public static byte[] ToBytes(string data)
	{
		return System.Text.Encoding.UTF8.GetBytes (data);
	}
	
	
	/// <summary>
	/// Takes the text before the first space, uppercases it, then maps Turkish capitals with
	/// ReplaceTR.
	/// </summary>
	public static string GetFirstName(string name)
	{
		string[] words = name.Split(' ');
		return ReplaceTR( words[0].ToUpper() );
	}

	/// <summary>
	/// True for null, empty, or any character outside the pattern's class, which admits A to Z in
	/// either case and digits; a space therefore counts as invalid.
	/// </summary>
	public static bool HasInvalidChar(string txt)
	{
		if ( string.IsNullOrEmpty(txt) ) {
			return true;
		}

		var matchPattern = Regex.Match(txt,@"([^A-Z-0-9-.])", RegexOptions.IgnoreCase);
        
        try {
            return matchPattern.Success;
        }catch {
            return true;
        } 
	}

	/// <summary>
	/// Uses the first word of a, but falls back to b (mapped and uppercased by ReplaceTR) when that
	/// word has a character HasInvalidChar rejects.
	/// </summary>
	public static string ChooseName(string a, string b)
	{
		string nanik = GetFirstName(a);
		string user = ReplaceTR(b);
		if (Custom.HasInvalidChar(nanik))
		{
			return user;
		}
		return nanik;
	}

	/// <summary>
	/// Builds a one-entry message map whose "pre" key holds the prefix, for callers to add more
	/// entries.
	/// </summary>
	public static Dictionary<string,System.Object> SingleMsg(string prefix)
	{
		Dictionary<string,System.Object> msg = new Dictionary<string, object>();
		msg.Add("pre",prefix);
		return msg;
	}

	public static string ClearStr(string str)
	{
		return str.Trim().ToLower();
	}

	/// <summary>
	/// Trims and maps the listed Turkish letters to ASCII, keeping each letter's case.
	/// </summary>
	public static string ClearTr(string str)
	{
		str = str.Trim();
		
		
		str = str.Replace("İ", "I");
		str = str.Replace("ı", "i");
		
		str = str.Replace("Ş", "S");
		str = str.Replace("ş", "s");
		
		str = str.Replace("ğ", "g");

		str = str.Replace("Ü", "U");
		str = str.Replace("ü", "u");
		
		str = str.Replace("Ö", "O");
		str = str.Replace("ö", "o");

		str = str.Replace("Ç", "C");
		str = str.Replace("ç", "c");

		return str;
	}

	/// <summary>
	/// Only the first member has an explicit value; the rest number upward in declaration order, so
	/// inserting a member shifts the values of all that follow. The name is shown in DebugLog
	/// output.
	/// </summary>
	public enum DebugType
	{

		DailyRewards = 0,
		
		GameServices,
		
		ServerSync,
		
		Player,
		
		DeleteFriend,

        AddFriend,

        GetChallenges,
        
        DoChallenge,

        ServerLogin,
        
        DeleteChallenge,
        
        GetIAPProducts,
        
        IAP,
        
		None,
		
		FB,
		
		DownloadChallenge,
		
		SendCallengedResult,
		
		ADMOB,
		
		UNITYADS,
		
		ADS,
		
		Oyunlarimiz,
		
		CHARTBOOST,
		FirebaseInvite,
		
		Nearby
	}

	/// <summary>
	/// Logging stays on when there is no GameManager instance; otherwise its _debug flag decides.
	/// Output looks like "##### ServerSync =&gt; text #####", and the prefix is left out for None.
	/// </summary>
	public static void DebugLog(string str, DebugType _debugType = Custom.DebugType.None)
	{
		string _log = "##### ";
		bool _debugerOn = true;
		if(GameManager.Instance != null){
			_debugerOn = GameManager.Instance._debug;
		}


		if (_debugerOn) {
			if(_debugType != Custom.DebugType.None){
				_log += _debugType.ToString()+" => ";
			}
			_log += str;

			_log += " #####";
			Debug.Log (_log);
		}
	}

	public static string UrlDecode(string url)
	{
		string r;

		// Unescapes until the text stops changing, so nested encoding is fully removed: "%2541"
		// becomes "%41", then "A", then the loop stops.
		for(; (r = Uri.UnescapeDataString(url)) != url; url = r){ /* noop */ }

		return r;
	}

	public static string GetMd5Hash(string input)
	{
		// Create a new instance of the MD5CryptoServiceProvider object.
		MD5 md5Hasher = MD5.Create();
		
		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));
		
		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();
		
		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}
		
		// Return the hexadecimal string.
		return sBuilder.ToString();
	}

	public static bool VerifyMd5Hash(string input, string hash)
	{
		string hashOfInput = GetMd5Hash(input);
		
		// Ignoring case lets an uppercase hex hash match the lowercase one GetMd5Hash produces.
		StringComparer comparer = StringComparer.OrdinalIgnoreCase;
		
		if (0 == comparer.Compare(hashOfInput, hash))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Compares as multisets: order is ignored but duplicates count. Each match is removed from a
	/// copy of b, so ["a","a","b"] against ["a","b","b"] fails on the second "a".
	/// </summary>
	public static bool ArrayEqual(string[] a, string[] b)
	{
		if (a.Length != b.Length) { return false; }

        List<string> inb = b.ToList();

        foreach(string x in a){
			if (!inb.Remove(x)){
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Equal counts plus every key of a being found in b with the same value means b has no extra
	/// keys.
	/// </summary>
	public static bool DictionaryEqual(Dictionary<string,int> a, Dictionary<string,int> b)
	{
		if (a.Count != b.Count) { return false; }
		
		foreach(KeyValuePair<string,int> pair in a) {
			if (!b.ContainsKey(pair.Key)){
				return false;
			}
			else if (b[pair.Key] != pair.Value){
				return false;
			}
		}
		
		return true;
	}

	public static string ToCurrency(int val)
	{
		// Zero and negatives return the fixed zero string. N with precision 0 under the invariant
		// culture gives comma groups and no decimals, for example 1234567 gives "1,234,567".
		if (val <= 0) {
			return sifir;
		}
		return string.Format(CultureInfo.InvariantCulture,"{0:N00}", val ).Trim();
	}

	public static string ToCurrency(System.Object val)
	{
		// Long and other boxed values come here; Convert.ToUInt32 throws for values below 0 or
		// above 4,294,967,295.
		if ( Convert.ToUInt32(val) <= 0) {
			return sifir;
		}
		return string.Format(CultureInfo.InvariantCulture, "{0:N00}", val).Trim();
	}

	public static string ToString(System.Object val, bool toUpperCase = false, bool toLowerCase = false)
	{
		
		string str = Convert.ToString (val);
		// When both flags are set, uppercase wins.
		if (toUpperCase) {
			return str.ToUpper ();
		} else if (toLowerCase) {
			return str.ToLower ();
		}
		
		return str;
	}

	public static long ToUInt32(System.Object o)
	{
		return Convert.ToUInt32 (o);
	}

	public static int ToInt32(System.Object o)
	{
		return Convert.ToInt32 (o);
	}

	public static string ToDistanceFormat(System.Object o)
	{
		// Pads to six digits, so 42 gives "000042".
		return string.Format (CultureInfo.InvariantCulture, "{0:D6}", Custom.ToInt32 (o));
	}

	public static string ToDistanceFormat2(System.Object o)
	{
		// Grouped and suffixed, so 1234 gives "1,234m".
		return string.Format (CultureInfo.InvariantCulture, "{0:N00}m", Custom.ToInt32 (o));
	}

	public static string ToHit(System.Object hits)
	{
		int h = Convert.ToInt32 (hits);
		return string.Format(CultureInfo.InvariantCulture, "{0:N00}HIT", h ).Trim();
	}

	

	public static long Time2Long(float time){
		// Seconds to milliseconds, truncated: 12.3456 gives 12345.
		return (long)(time*1000f);
	}

	public static long ScoreToLong(float score){
		return (long)(score*1000f);
	}


	public static string TimeAgo(long _utcTime)
	{
		
		System.DateTime dt = Custom.UtcTimestampToDate(_utcTime);
		TimeSpan span = DateTime.UtcNow - dt;

		// Years round up like months: 400 days gives 400 / 365 = 1 with remainder 35, so 2 years.
		if (span.Days > 365)
		{
			int years = (span.Days / 365);
			if (span.Days % 365 != 0)
				years += 1;
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
			                     years, years==1 ? GetLocalizeStr("year") : GetLocalizeStr("years"), GetLocalizeStr("ago"));
		}
		if (span.Days > 30)
		{
			// The count rounds up. For example, 45 days gives 45 / 30 = 1, and 45 % 30 = 15 is not
			// zero, so the result is 2 months.
			int months = (span.Days / 30);
			if (span.Days % 30 != 0)
				months += 1;
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
			                     months, months==1 ? GetLocalizeStr("month") : GetLocalizeStr("months"), GetLocalizeStr("ago"));
		}
		// The first nonzero unit from the largest down is the only one shown. Each word comes back
		// from GetLocalizeStr as the key text itself.
		if (span.Days > 0)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",

			                     span.Days, span.Days==1 ? GetLocalizeStr("day") : GetLocalizeStr("days"), GetLocalizeStr("ago"));

		if (span.Hours > 0)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", 
			                     span.Hours, span.Hours==1 ? GetLocalizeStr("hour") : GetLocalizeStr("hours"), GetLocalizeStr("ago"));

		if (span.Minutes > 0)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
			                     span.Minutes, span.Minutes==1 ? GetLocalizeStr("minute") : GetLocalizeStr("minutes"), GetLocalizeStr("ago"));

		// A span under 6 seconds, including a timestamp in the future (negative parts), gives the
		// just-now text.
		if (span.Seconds < 6)
			return GetLocalizeStr("Just Now");

		return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
			                 span.Seconds, GetLocalizeStr("seconds"), GetLocalizeStr("ago"));
	}



	public static string ToReadableTime (long _utcTime)
	{
		
		System.DateTime dt = Custom.UtcTimestampToDate(_utcTime);
		// Only the time-of-day part of the date is examined, so the result reflects the clock time
		// of the timestamp.
		TimeSpan span = dt.TimeOfDay;
		
		if (span.Days > 365)
		{
			int years = (span.Days / 365);
			if (span.Days % 365 != 0)
				years += 1;
			return string.Format(CultureInfo.InvariantCulture,"{0} {1}",
			                     years, years==1 ? GetLocalizeStr("year") : GetLocalizeStr("years"));
		}
		if (span.Days > 30)
		{
			int months = (span.Days / 30);
			if (span.Days % 31 != 0)
				months += 1;
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}",
			                     months, months==1 ? GetLocalizeStr("month") : GetLocalizeStr("months"));
		}
		if (span.Days > 0)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", 
			                     span.Days, span.Days==1 ? GetLocalizeStr("day") : GetLocalizeStr("days"));
		if (span.Hours > 0)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", 
			                     span.Hours, span.Hours==1 ? GetLocalizeStr("hour") : GetLocalizeStr("hours"));

		if (span.Minutes > 0)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}",
			                     span.Minutes, span.Minutes==1 ? GetLocalizeStr("minute") : GetLocalizeStr("minutes"));
		
		if (span.Seconds > 3)
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}",
			                     span.Seconds, GetLocalizeStr("seconds"));

		return GetLocalizeStr("Now");
	}


	public static GameObject CreateObject(GameObject prefab, Transform parent = null)
	{
		// Spawned at the world origin. With a parent, SetParent keeps world placement, so the
		// local values are reset afterwards to sit at the parent's origin with the prefab's scale.
		var result = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		if(parent != null){
			result.transform.SetParent(parent);
			result.transform.localScale = prefab.transform.localScale;
			result.transform.localPosition = Vector3.zero;
			result.transform.localRotation = Quaternion.identity;
		}
		
		return result;
	}

	public static Vector3 GetRelativePosition(Transform origin, Transform other)
	{
		// Projecting the offset onto origin's unit axes gives other's position in origin's rotated
		// frame, ignoring origin's scale. With origin turned 90 degrees about Y, a point one unit
		// along world X comes out as (0, 0, 1), straight ahead.
		var distance = other.position - origin.position;
		var result = Vector3.zero;
		result.x = Vector3.Dot(distance, origin.right.normalized);
		result.y = Vector3.Dot(distance, origin.up.normalized);
		result.z = Vector3.Dot(distance, origin.forward.normalized);
		
		return result;
	}

	public static Resolutions GetResolution(float aspect)
	{
		// Scales and floors the aspect: 16:9 is 1.777, giving 177; 4:3 gives 133; 5:3 gives 166.
		// Anything unlisted maps to R4_3.
		switch (Mathf.FloorToInt(aspect * 100)) {
			case 160: return Resolutions.R16_10;
			case 159: return Resolutions.R16_10;
			case 166: return Resolutions.R5_3;
			case 167: return Resolutions.R5_3;
			case 150: return Resolutions.R3_2;
			case 132: return Resolutions.R4_3;
			case 133: return Resolutions.R4_3;
			case 177: return Resolutions.R16_9;
			case 178: return Resolutions.R16_9;
			default: return Resolutions.R4_3;
		}
	}

	public static ScoreType GetScoreType(MissionType missionType)
	{
		// Classic and any type not listed keep this Distance default.
		ScoreType scoreType = ScoreType.Distance;
		if (missionType == MissionType.TimeTrial){
			scoreType = ScoreType.TimeTrial;
		}else if (missionType == MissionType.Distance){
			scoreType = ScoreType.Distance;
		}else if (missionType == MissionType.Drift){
			scoreType = ScoreType.Drift;
		}else if (missionType == MissionType.Overtake){
			scoreType = ScoreType.Overtake;
		}else if (missionType == MissionType.Classic){
			
		}
		
		return scoreType;
	}
	
	public static string ToRank(float pos)
	{
		if(pos == 1f) return "1st";
        if(pos == 2f) return "2nd";
        if(pos == 3f) return "3rd";

        // Values other than 1 to 3 just get "th", so 5 gives "5th".
        return pos+"th";
	}
	
	public static float ClampAngle(float angle, float min, float max)
	{
		// Wraps only once, then clamps: 370 with limits -90 and 90 becomes 10.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp(angle, min, max);
	}

	public static float GetScreenSize()
	{
		float dpi = Screen.dpi;
		// Some devices report 0 DPI; 96 is used instead.
		if (dpi == 0) {
			dpi = 96;
		}
		// Pixel diagonal divided by DPI gives inches: 1920x1080 at 401 DPI is about 2203 / 401,
		// roughly 5.5, so IsTablet returns false at its 6-inch cut-off.
		return (Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / dpi);
	}

	public static bool IsTablet()
	{
		return (GetScreenSize() >= 6f);
	}

	public static bool IsPhone()
	{
		return !IsTablet();
	}
	
	public static string CreateClient()
	{
        // Random.Range with ints excludes the maximum, so each number is 0 to 99998 and the total
        // length varies.
        return UnityEngine.Random.Range(0, 99999) + Prime31.Utils.randomString (20) + UnityEngine.Random.Range(0, 99999);
	}
	
	public static string stripslashes(string InputTxt)
	{
		string result = InputTxt;
		try {
			// Removes the backslash in front of each character in the listed set; if the regex
			// throws, the error is logged and the input is returned unchanged.
			result = Regex.Replace (InputTxt, @"(\\)([\000\010\011\012\015\032\042\047\134\140])", "$2");
		} catch (System.Exception exc) {
			Custom.DebugLog (exc.Message);
		}
		
		return result;
	}

	public static bool ArrayContains(object[] _array, object _searchObj)
	{
		return Array.Exists (_array, delegate(object obj) {
			// Calls Equals on each element, so a null element in the array throws.
			return obj.Equals(_searchObj);
		});
	}

	public static string GetLocalizeStr ( string key,  string[] replacements)
	{
		string result = key;
		if (replacements != null) 
		{			
			for (int i = 0; i < replacements.Length; i++) {
				// Placeholders are numbered by position: "Hi %rep_me0%" with ["Bo"] gives "Hi Bo".
				// The key is returned as the text, with no lookup.
				result = result.Replace("%rep_me"+i+"%",replacements[i]);
			}
		}
		return result;
	}
	
	public static string GetLocalizeStr ( string key,  string replacement="")
	{		
		string result = key;
		if (!string.IsNullOrEmpty (replacement)) 
		{
			result = result.Replace("%rep_me0%",replacement);
		}
		
		return result;
	}

	public static void ClearNodes(Transform _parent)
	{
		// The list includes _parent itself and every descendant, not only direct children.
		Transform[] children = _parent.GetComponentsInChildren<Transform>();
		for (int i = 0; i < children.Length; i++){
			// The null check matters in edit mode: DestroyImmediate on a child also destroys its
			// subtree, so later entries in the array already compare as null.
			if (children[i] != _parent && children[i] != null) {
				if (Application.isPlaying) {
					GameObject.Destroy (children [i].gameObject);
				}else{
					GameObject.DestroyImmediate (children [i].gameObject);
				}
			}
		}

	}

	public static string RandomUser()
	{
        // Five characters from a shuffled timestamp with no letters, so the suffix is digits only.
        return "Player "+ GetRandomStr(true,false,5);
	}


	public static string GetTimestamp(DateTime value){
		// Eighteen digits from year to ten-thousandths of a second, in the kind of the given
		// value.
		return value.ToString ("yyyyMMddHHmmssffff");
	}

	public static string GetHashSha256(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		SHA256Managed sha256 = new SHA256Managed();
		byte[] hash = sha256.ComputeHash(bytes);
		string hashString = string.Empty;
		foreach (byte x in hash)
		{
			// Lowercase hex, two digits per byte, 64 characters in all.
			hashString += String.Format("{0:x2}", x);
		}
		return hashString;
	}



	public static string ToPercent(int val){
		// The percent sign comes first, so 50 gives "%50".
		return string.Format ("%{0}", val);
	}

	public static bool ContainsKeys(Dictionary<string,string[]> dictionary, string[] keys)
	{
		// An empty keys array yields true.
		return keys.All(dictionary.ContainsKey);
	}
	
	public static string GetShortLanguage(string language)
	{
		switch (language) {
		case "English":
			return "EN";
		case "Turkish":
			return "TR";
		default:
			return "EN";
		}
	}

	public static string ToScoreFormat(ScoreType _type, long score, bool addUnit = false)
	{
		// Zero and negative scores give "0", except TimeTrial, which gives its own placeholder. A
		// long score goes to the object overload of ToCurrency. Distance 1500 with addUnit gives
		// "1,500m"; a TimeTrial score is in milliseconds.
		switch (_type) {
			case ScoreType.Distance:
				if (score <= 0) {
					return "0";
				} else {
					string distance = Custom.ToCurrency(score);
					if(addUnit){
						distance += "m";
					}
					return distance;
				}
				
			case ScoreType.Drift:
				if (score <= 0) {
					return "0";
				} else {
					string drifthits = Custom.ToCurrency(score);
					if(addUnit){
						drifthits += "hit";
					}
					return drifthits;
				}
			case ScoreType.Overtake:
				if (score <= 0) {
					return "0";
				} else {
					string othit = Custom.ToString(score);
					if(addUnit){
						othit += "cars";
					}
					return othit;
				}
				
			case ScoreType.TimeTrial:
				if (score <= 0) {
					return "-\'-.-";
				} else {
					return Custom.Time2String(score);
				}
			}
		
		return string.Empty;
	}

	public static string ToScoreFormat(MissionType _type, long score, bool addUnit = false)
	{
		// Unlike the ScoreType overload, zero is left to the callees, and Classic with addUnit
		// becomes a rank such as "2nd". Unlisted types give an empty string.
		switch (_type) {
		case MissionType.Distance:
			string distance = Custom.ToCurrency(score);
			if(addUnit){
				distance += "m";
			}
			return distance;
		case MissionType.Drift:
			string drifthits = Custom.ToCurrency(score);
			if(addUnit){
				drifthits += "hit";
			}
			return drifthits;
		case MissionType.Overtake:
			string othit = Custom.ToString(score);
			if(addUnit){
				othit += "cars";
			}
			return othit;
		case MissionType.TimeTrial:
			return Custom.Time2String(score);
		case MissionType.Classic:
			if(addUnit){
				return ToRank(score);
			}
			return Custom.ToString(score);
		}
		
		return string.Empty;
	}

	public static long GetMin(long a1, long a2)
	{
		// Equal inputs return a1, the same value either way.
		if (a1 < a2) {
			return a1;
		}else if (a2 < a1) {
			return a2;
		}
		
		return a1;
	}

	public static long GetMax(long a1, long a2)
	{
		if (a1 < a2) {
			return a2;
		}else if (a2 < a1) {
			return a1;
		}
		
		return a1;
	}

	public static ScoreType MissionTypeToScoreType(MissionType _missionType)
	{
		// Classic and any other unmatched type fall through to Drift, unlike GetScoreType, which
		// defaults to Distance.
		switch (_missionType) {
		case MissionType.Distance:
			return ScoreType.Distance;
		case MissionType.Drift:
			return ScoreType.Drift;
		case MissionType.Overtake:
			return ScoreType.Overtake;
		case MissionType.TimeTrial:
			return ScoreType.TimeTrial;
		}
		
		return ScoreType.Drift;
	}

	public static Transform CreateNewGameObject(string m_name, Vector3 pos, Transform m_parent = null)
	{
		GameObject gameObject = new GameObject(m_name);
		if (m_parent != null) {
			// Parenting first means the position set next is the world position, whatever the
			// parent's transform.
			gameObject.transform.parent = m_parent;
		}
		
		gameObject.transform.position = pos;
		
		return gameObject.transform;
	}


	/// <summary>
	/// Adds a space before each uppercase letter after the first character, then splits on spaces:
	/// "FreeRide" gives ["Free","Ride"]. A space before an uppercase letter gives an empty entry,
	/// so "A B" gives ["A","","B"].
	/// </summary>
	public static string[] SplitUc(string str){
		StringBuilder _newStr = new StringBuilder ();
		for (int i = 0; i < str.Length; i++) {
			char _c = str[i];
			if(char.IsUpper(_c) && _newStr.Length > 0){
				_newStr.Append(' ');
			}
			_newStr.Append(_c);
		}

		return ExplodeStr(_newStr.ToString(),' ');
	}

	public static string[] ExplodeStr(string str, char seperator)
	{
		return str.Split (seperator);
	}
	
	
	public static string Implode(string[] array, string seperator)
	{
		return String.Join(seperator,array);
	}

	public static string[] SplitUpperCase(string source)
	{
		// Splits before each A to Z except at the start, so "TimeTrial" gives ["Time","Trial"] and
		// "ABC" gives three parts.
		return Regex.Split(source, "(?<!^)(?=[A-Z])");
	}
	
	public static string Shuffle(string str)
	{
		char[] array = str.ToCharArray();
		System.Random rng = new System.Random();
		int n = array.Length;
		// Fisher-Yates: each position from the end swaps with a random index at or below it, so
		// every order is equally likely.
		while (n > 1) 
		{
			n--;
			int k = rng.Next(n + 1);
			char value = array[k];
			array[k] = array[n];
			array[n] = value;
		}
		return new string(array);
	}

	public static string GetRandomStr(bool addNumeric = true, bool addString = true, int count = 10)
	{
		if (!addNumeric && !addString) {
			// With both sources off there is nothing to draw from, so a fixed string is returned.
			return "nanik";
		}

		string _timestamp = string.Empty;

		if(addNumeric){
			_timestamp = GetTimestamp(System.DateTime.Now);
		}

		string _str = string.Empty;
		if (addString) {
			_str = Prime31.Utils.randomString(25);
		}
		string _shuffled = Shuffle (_timestamp + _str);

		int _length = _shuffled.Length;

		int _startIndex = UnityEngine.Random.Range(0,4);

		// The last start index kept free is 3, so the result always fits. For example, an 18-digit
		// timestamp plus 25 random characters gives 43 characters; with _startIndex = 2, _maxLen =
		// 43 - 2 - 1 = 40.
		int _maxLen = _length - _startIndex - 1;

		if (count > 0 && count <= _maxLen) {
			return _shuffled.Substring(_startIndex,count);
		}

		// When count is zero, negative or too long, the result is capped at 30 characters or what
		// remains.
		if (_maxLen > 30) {
			_maxLen = 30;
		}

		return _shuffled.Substring(_startIndex, _maxLen);
	}

	public static long GetMaxScore(MissionType missionType, long score1,long score2)
	{
		// For time trials lower is better, and 0 means no time recorded. So score1 wins when it is
		// a positive time and score2 is none or longer. Otherwise score2 is returned.
		if (missionType == MissionType.TimeTrial) {
			if(score1 > 0 && (score2 <= 0 || score1 < score2)){
				return score1;
			}else{
				return score2;
			}
		} else {
			if(score1 > score2){
				return score1;
			}else{
				return score2;
			}	
		}
	}

	public static long GetBestScore(ScoreType scoreType, long score1,long score2)
	{
		if (scoreType == ScoreType.TimeTrial) {
			// Same rule as GetMaxScore, keyed on ScoreType: score1 = 70000 and score2 = 65000
			// gives 65000; score1 = 0 gives score2.
			if(score1 > 0 && (score2 <= 0 || score1 < score2)){
				return score1;
			}else{
				return score2;
			}
		} else {
			if(score1 > score2){
				return score1;
			}else{
				return score2;
			}	
		}
	}

	public static void LogError(string err)
	{
		Debug.LogError ("##### " + err + " #####");
	}

	public static string Base64Encode(string plainText) 
	{
		var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
		return System.Convert.ToBase64String(plainTextBytes);
	}
	
	public static string Base64Decode(string base64EncodedData)
	{
		// Throws FormatException when the input is not valid Base64.
		var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
		return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
	}

	public static List<T> Randomize<T>(List<T> list)
	{
		List<T> randomizedList = new List<T>();
		System.Random rnd = new System.Random();
		// The input list is consumed: it is empty when this returns and the caller gets a new
		// list.
		while (list.Count > 0)
		{
			int index = rnd.Next(0, list.Count); //pick a random item from the master list
			randomizedList.Add(list[index]); //place it at the end of the randomized list
			list.RemoveAt(index);
		}

		return randomizedList;
	}

	public static bool isObjectOnScreen(Camera _camera, Transform _obj)
	{
		Vector3 screenPoint = _camera.WorldToViewportPoint(_obj.position);
		// z > 0 keeps only points in front of the camera. The horizontal band, -0.22 to 1.4, is
		// wider than the viewport; the vertical one is exactly 0 to 1.
		return screenPoint.z > 0 && screenPoint.x > -0.22 && screenPoint.x < 1.4 && screenPoint.y > 0 && screenPoint.y < 1;
	}

	public static string ToDriftScore(float _score)
	{
		// N0 rounds the float, so 1234.6 gives "1,235 Hits".
		return string.Format(CultureInfo.InvariantCulture, "{0:N00} Hits", _score).Trim();
	}

	public static string ToDistanceScore(long _score)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:N00} M", _score).Trim();
	}

	public static string ToExtendedTimeScore(int _score)
	{
		return string.Format("+{0}", _score);
	}

	public static string ToDriftScore(int _score){
		return string.Format(CultureInfo.InvariantCulture, "{0:N00}hits", _score).Trim();
	}

	public static string ToDistanceScore(int _score){

		return Custom.ToDistanceFormat2(_score);
	}
	
	public static string ToPosScore(int _score){
		return Custom.ToRank(_score);
	}

	public static string ToStringFormat(int val)
	{
		return string.Format("{0}", val);
	}

	public static string ToStringFormat(System.Object val)
	{
		return string.Format("{0}", val);
	}

	public static string ToPtsOrMoney(int val, bool isMoney)
	{
		if (isMoney) {			
			return ToCurrency(val);
		}else{
			return ToPts(val);
		}
	}
	
	public static string ToPts(int val)
	{	
		// Unlike ToCurrency, zero and negatives are formatted here: 0 gives "0pts".
		return string.Format(CultureInfo.InvariantCulture, "{0:N00}pts", val).Trim();	
	}

	
	/// <summary>
	/// Normalizes the specified angle to always be within the (0, 360) range.
	/// </summary>
	
	static public float NormalizeAngle (float angle)
	{
		while (angle > 360f) angle -= 360f;
		while (angle < 0f) angle += 360f;
		// Both ends stay in range: 0 and 360 are returned unchanged, -30 becomes 330, and 725
		// becomes 5.
		return angle;
	}
}

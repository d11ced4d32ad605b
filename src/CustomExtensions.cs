/// <summary>
/// The extension forms the scripts call on values: x.ToCurrency(), x.ToString(upper, lower) and
/// "key".GetLocalizeStr(replacement). Each hands on to the same helper in Custom.
/// </summary>
public static partial class CustomExtensions {
	public static string ToCurrency(this int val) {
		return Custom.ToCurrency(val);
	}

	public static string ToCurrency(this long val) {
		return Custom.ToCurrency(val);
	}

	public static string ToCurrency(this float val) {
		return Custom.ToCurrency(val);
	}

	public static string ToString(this int val, bool toUpperCase, bool toLowerCase) {
		return Custom.ToString(val, toUpperCase, toLowerCase);
	}

	public static string ToString(this float val, bool toUpperCase, bool toLowerCase) {
		return Custom.ToString(val, toUpperCase, toLowerCase);
	}

	public static string GetLocalizeStr(this string key, string replacement = "") {
		return Custom.GetLocalizeStr(key, replacement);
	}
}

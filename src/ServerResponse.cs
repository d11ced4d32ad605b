/*
 * Verifies a response by re-encoding its data to JSON and hashing it with the signature. The hash
 * is then compared with the sent token, and a null or empty token fails.
 */
using System.Collections.Generic;
using System;
using Prime31;

/// <summary>
/// Server response.
/// </summary>
public class ServerResponse {
	public Dictionary<string, object> data = new Dictionary<string, object>();
	public string token;

	public bool CheckToken(string serverSignature){
		string dataJson = Json.encode(this.data);
		string calculated = Custom.GetHashSha256(dataJson + serverSignature);

		if (!string.IsNullOrEmpty(this.token)) {
			return this.token.Equals(calculated);
		}

		return false;
	}
}

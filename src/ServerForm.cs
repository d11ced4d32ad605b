/*
 * Fields are gathered, GetForm encodes them to JSON and caches the result, and GetToken hashes
 * that cached JSON plus a signature. GetForm must therefore run first.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

/// <summary>
/// Server form.
/// </summary>
public class ServerForm {
	public string fieldsJson;
	public Dictionary<string, object> formFields = new Dictionary<string, object>();

	public void AddField(string key, object field){
		// Dictionary.Add throws when the key is already present.
		this.formFields.Add(key, field);
	}

	public string GetForm(){
		this.fieldsJson = Json.encode(this.formFields);
		return this.fieldsJson;
	}

	public string GetToken(string serverSignature){
		return Custom.GetHashSha256(this.fieldsJson + serverSignature);
	}
}

// Stand-in for the game's server client (the game's server can't be reached): nothing leaves the machine; Send answers at once through the callback as a server that accepted the request.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ApiRequest
{
	public static bool Verbose = false;

	public Action<ApiResponse> callback;

	private string endpoint;
	private Dictionary<string, string> fields = new Dictionary<string, string>();

	public ApiRequest(string endpoint) {
		this.endpoint = endpoint;
	}

	public void AddField(string name, string value) {
		fields[name] = value;
	}

	public void Send() {
		if (Verbose) Debug.Log("ApiRequest " + endpoint + " (" + string.Join(", ", fields.Keys) + ")");
		if (callback != null) {
			callback(new ApiResponse(true));
		}
	}
}

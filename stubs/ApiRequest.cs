// Stand-in for the game's server client (the game's server can't be reached): nothing leaves the machine; Send answers at once through the callback as a server that accepted the request.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ApiRequest
{
	public static bool Verbose = false;

	/// <summary>For tests: every request the server received, in order.</summary>
	public static readonly List<ApiRequest> ReceivedForTests = new List<ApiRequest>();

	/// <summary>For tests: the next Send fails as a lost connection does (no response: null).</summary>
	public static bool FailNextSendForTests;

	public Action<ApiResponse> callback;

	public readonly string Endpoint;
	public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();

	public ApiRequest(string endpoint) {
		Endpoint = endpoint;
	}

	public void AddField(string name, string value) {
		Fields[name] = value;
	}

	public void Send() {
		if (Verbose) Debug.Log("ApiRequest " + Endpoint + " (" + string.Join(", ", Fields.Keys) + ")");
		bool failed = FailNextSendForTests;
		FailNextSendForTests = false;
		if (!failed) {
			ReceivedForTests.Add(this);
		}
		if (callback != null) {
			callback(failed ? null : new ApiResponse(true));
		}
	}
}

// Stand-in for the Facebook SDK (Facebook.Unity): nobody is ever signed in; sign-in calls back cancelled and every
// Graph API call calls back with an error.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult { string Error { get; } string RawResult { get; } bool Cancelled { get; } }
	public interface IGraphResult : IResult {}
	public interface ILoginResult : IResult {}

	sealed class Result : IGraphResult, ILoginResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
	}

	public static class FB
	{
		/// <summary>
		/// Always false here; the SDK reports the current sign-in.
		/// </summary>
		public static bool IsLoggedIn { get { return false; } }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Debug.Log("[Facebook] sign-in not available");
			if (callback != null) callback(new Result { Cancelled = true, Error = "Facebook sign-in is not available" });
		}

		public static void LogOut() {}

		/// <summary>
		/// No request is sent: this stub calls back at once with an error.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Debug.Log("[Facebook] " + method + " " + query + ": not signed in");
			if (callback != null) callback(new Result { Error = "Not signed in to Facebook" });
		}
	}
}

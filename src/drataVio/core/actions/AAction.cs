/*
 * Sends HTTP calls and waits for each one in a coroutine started on App.instance. Run disables the
 * optional button, Send builds and starts the request, and WaitForAnswer turns the button back on
 * once the task completes, whatever the outcome. GET parameters go into the query string, and
 * every other method sends them as a JSON body. Subclasses only fix the method, the path, the
 * button and the name/value pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using drataVio.models;
using prefabs;

namespace drataVio.core.actions
{
	/// <summary>
	/// One request to the game server. The answer is read in the frame loop: its models go to
	/// Models, then the caller's callback runs; an answer with an error shows the error dialog.
	/// </summary>
	public abstract class AAction<TResult> where TResult : DefaultResult
	{
		/// <summary>
		/// Each closed AAction&lt;TResult&gt; has its own static field, so all actions with the
		/// same TResult share one client.
		/// </summary>
		private static readonly HttpClient _client = new HttpClient();

		private readonly HttpMethod _method;
		private readonly string _path;
		private readonly ActionButton _button;
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

		/// <summary>
		/// Parameters come as name, value, name, value...
		/// </summary>
		protected AAction(HttpMethod method, string path, ActionButton button, params object[] nameValuePairs)
		{
			_method = method;
			_path = path;
			_button = button;
			// Reads the array in pairs, so ("questID", 5) stores _parameters["questID"] = 5. A
			// repeated name keeps the later value, an odd count makes nameValuePairs[i + 1] throw,
			// and a non-string name fails the cast.
			for (int i = 0; i < nameValuePairs.Length; i += 2)
				_parameters[(string)nameValuePairs[i]] = nameValuePairs[i + 1];
		}

		public void Run(Action<TResult> onSuccess = null)
		{
			if (_button != null)
				_button.SetInteractable(false);

			App.instance.StartCoroutine(WaitForAnswer(Send(), onSuccess));
		}

		private Task<string> Send()
		{
			string url = App.instance.serverUrl + _path;
			if (_method == HttpMethod.Get)
			{
				if (_parameters.Count > 0)
					url += "?" + string.Join("&", _parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(Convert.ToString(p.Value))));
				return _client.GetStringAsync(url);
			}
			StringContent body = new StringContent(JsonConvert.SerializeObject(_parameters), Encoding.UTF8, "application/json");
			// GetStringAsync faults on a non-success status, but PostAsync does not, so a POST
			// hands back the body whatever its status.
			return _client.PostAsync(url, body).ContinueWith(t => t.Result.Content.ReadAsStringAsync()).Unwrap();
		}

		private IEnumerator WaitForAnswer(Task<string> request, Action<TResult> onSuccess)
		{
			// Checks once per frame, so the answer is handled at most one frame after the task
			// finishes.
			while (!request.IsCompleted)
				yield return null;

			if (_button != null)
				_button.SetInteractable(true);

			// GetBaseException unwraps the task's AggregateException, so the dialog shows the
			// underlying network or HTTP message.
			if (request.IsFaulted)
			{
				Dialog.Error(request.Exception.GetBaseException().Message);
				yield break;
			}

			TResult result = JsonConvert.DeserializeObject<TResult>(request.Result);
			if (result.error != null)
			{
				Dialog.Error(result.error);
				yield break;
			}

			// Models are updated before onSuccess runs, so the callback already sees the new
			// state.
			Models.Update(result);

			if (onSuccess != null)
				onSuccess(result);
		}
	}
}

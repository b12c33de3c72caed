// Stand-in for BestHTTP's request/response: a real HTTP call over System.Net.Http, finished on the main thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
	public enum HTTPRequestStates
	{
		Initial,
		Queued,
		Processing,
		Finished,
		Error,
		Aborted,
		ConnectionTimedOut,
		TimedOut
	}

	/// <summary>
	/// Only the status code and the body as UTF-8 text are offered here, unlike BestHTTP's
	/// response, which also exposes the raw Data bytes, the headers and IsSuccess.
	/// </summary>
	public class HTTPResponse
	{
		readonly byte[] data;

		public int StatusCode { get; private set; }

		public string DataAsText
		{
			get { return Encoding.UTF8.GetString(data); }
		}

		internal HTTPResponse(int statusCode, byte[] data)
		{
			StatusCode = statusCode;
			this.data = data;
		}
	}

	public class HTTPRequest : IDisposable
	{
		// Whole-request limit once connected, as BestHTTP's default.
		static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(60);

		readonly Uri uri;
		readonly HTTPMethods method;
		readonly OnRequestFinishedDelegate callback;
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		CancellationTokenSource abortSource;
		volatile bool aborted;
		bool delivered;

		public TimeSpan ConnectTimeout { get; set; }
		public HTTPRequestStates State { get; private set; }

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			this.uri = uri;
			method = methodType;
			this.callback = callback;
			ConnectTimeout = TimeSpan.FromSeconds(20);
			State = HTTPRequestStates.Initial;
		}

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public HTTPRequest Send()
		{
			if (State != HTTPRequestStates.Initial)
				return this;
			State = HTTPRequestStates.Queued;
			abortSource = new CancellationTokenSource();
			HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method.ToString().ToUpperInvariant()), UnityEngine.Networking.WebHosts.Resolve(uri));
			if (fields.Count > 0)
				message.Content = new FormUrlEncodedContent(fields);
			CancellationToken abortToken = abortSource.Token;
			if (!UnityEngine.Networking.WebHosts.Allows(uri))
				UnityEngine.PlayerLoop.Post(() => Deliver(HTTPRequestStates.Error, null));
			else
				Task.Run(() => Run(message, abortToken));
			return this;
		}

		async Task Run(HttpRequestMessage message, CancellationToken abortToken)
		{
			bool connectTimedOut = false;
			HTTPRequestStates state;
			HTTPResponse response = null;
			TimeSpan connectTimeout = ConnectTimeout;
			SocketsHttpHandler handler = new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = true };
			handler.ConnectCallback = async (context, token) =>
			{
				using (CancellationTokenSource connectLimit = CancellationTokenSource.CreateLinkedTokenSource(token))
				{
					connectLimit.CancelAfter(connectTimeout);
					Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
					try
					{
						await socket.ConnectAsync(context.DnsEndPoint, connectLimit.Token).ConfigureAwait(false);
					}
					catch (OperationCanceledException)
					{
						socket.Dispose();
						if (!token.IsCancellationRequested)
							connectTimedOut = true;
						throw;
					}
					catch
					{
						socket.Dispose();
						throw;
					}
					return new NetworkStream(socket, true);
				}
			};
			using (HttpClient client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan })
			using (CancellationTokenSource limit = CancellationTokenSource.CreateLinkedTokenSource(abortToken))
			{
				limit.CancelAfter(RequestTimeout);
				try
				{
					using (HttpResponseMessage answer = await client.SendAsync(message, limit.Token).ConfigureAwait(false))
					{
						byte[] body = await answer.Content.ReadAsByteArrayAsync(limit.Token).ConfigureAwait(false);
						response = new HTTPResponse((int)answer.StatusCode, body);
						state = HTTPRequestStates.Finished;
					}
				}
				catch (Exception)
				{
					if (abortToken.IsCancellationRequested)
						state = HTTPRequestStates.Aborted;
					else if (connectTimedOut)
						state = HTTPRequestStates.ConnectionTimedOut;
					else if (limit.IsCancellationRequested)
						state = HTTPRequestStates.TimedOut;
					else
						state = HTTPRequestStates.Error;
				}
				finally
				{
					message.Dispose();
				}
			}
			UnityEngine.PlayerLoop.Post(() => Deliver(state, response));
		}

		void Deliver(HTTPRequestStates state, HTTPResponse response)
		{
			if (delivered)
				return;
			delivered = true;
			if (aborted)
			{
				state = HTTPRequestStates.Aborted;
				response = null;
			}
			State = state;
			if (callback != null)
				callback(this, response);
		}

		// An abort before the answer is delivered reports Aborted; after it, nothing happens.
		public void Abort()
		{
			if (delivered || State == HTTPRequestStates.Initial)
				return;
			aborted = true;
			try
			{
				abortSource.Cancel();
			}
			catch (ObjectDisposedException)
			{
			}
		}

		public void Dispose()
		{
			if (abortSource != null && delivered)
			{
				abortSource.Dispose();
				abortSource = null;
			}
		}
	}
}

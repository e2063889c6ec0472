/*
 * HTTP request and response contracts. A request carries its method, protocol, URI, body bytes and
 * headers, plus settings for redirects, gzip, certificate and MD5 checks, timeout, keep-alive and
 * back-off. It is fetched either synchronously or asynchronously, and its progress shows through
 * state, exception and the attached response. Simulated latency and a sequence of simulated
 * results can also be set on it.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Seltalio.Common.JsonUtil;

namespace Seltalio.Common.HTTP {
	public interface IRequest {
		string	method	{ get; }
		string	protocol	{ get; }
		byte[]	bytes { get; set; }

		Uri		uri	{ get; set; }

		IResponse	response { get; set; }

		uint		maxRedirectCount { get; set; }
		bool		acceptGzip { get; set; }
		Exception	exception { get; set; }

		RequestState	state { get; set; }

		bool		ignoreContentMD5 { get; set; }
		bool		ignoreCertificateErrors { get; set; }

		float		timeout { get; set; }
		float		keepAlive { get; set; }

		float		minBackOffTime { get; set; }
		float		maxBackOffTime { get; set; }

		Headers	headers { get; }

		bool		isFinished { get; }
		bool		isSuccessful { get; }

		[NotNull]
		string	statusMessage { get; }
	
		void		FetchResponse();
		void		FetchResponseAsync();
		
		float simulatedRequestLatency { get; set; }

		IEnumerable<SimulatedRequestResult> simulatedRequestResults { get; set; }
	}

	public interface IResponse {
		int		status { get; }

		[NotNull]
		string	message { get; }

		[CanBeNull]
		byte[]	bytes { get; }

		[NotNull]
		Headers	headers { get; }

		/// <summary>
		/// Groups the status into one of the ResponseCategory status-code ranges.
		/// </summary>
		ResponseCategory category { get; }
	}
}

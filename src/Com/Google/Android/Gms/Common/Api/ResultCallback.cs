/*
 * Callback contract that receives a result; R must implement Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R result);
	}
}

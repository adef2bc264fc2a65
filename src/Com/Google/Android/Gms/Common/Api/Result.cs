/*
 * Contract for a result object that exposes its Status through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
}

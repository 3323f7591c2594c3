/*
 * Binds the generic base service to Kalender entities keyed by int and adds nothing of its own.
 */
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Kalenders
{
	public class KalenderService : AuthenticatedCrudServiceBase<Kalender, int>
	{
		public KalenderService(AuthenticatedRestClient client) : base(client)
		{
		}
	}
}

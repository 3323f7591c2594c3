/*
 * Binds the generic base service to Buchungsgrund entities keyed by int.
 */
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class BuchungsgrundService : AuthenticatedCrudServiceBase<Buchungsgrund, int>
	{
		public BuchungsgrundService(AuthenticatedRestClient client) : base(client)
		{

		}

		/// <summary>
		/// Replaces the base's endpoint name with a fixed literal.
		/// </summary>
		protected override string GetEndpointName()
		{
			return "Buchungsgrund";
		}
	}
}

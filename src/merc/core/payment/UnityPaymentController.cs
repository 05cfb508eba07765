// Stand-in for the app-store billing: no purchases are made, so nothing is ever paid.
namespace merc.core.payment
{
    public class UnityPaymentController : IPaymentController
    {
    }
}

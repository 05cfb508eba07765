/*
 * An interface in the payment namespace that declares no members.
 */
namespace merc.core.payment
{
    public interface IPaymentController
    {
    }
}

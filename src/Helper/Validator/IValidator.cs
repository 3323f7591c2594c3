/*
 * Validate returns true when the item is accepted; otherwise it returns false and puts the message
 * in Exception.
 */
namespace ZeiterfassungSDK.Helper.Validator
{
    public interface IValidator<T>
    {
        bool Validate(T item, out string Exception);
    }
}

/*
 * Lets a model check itself, reporting the result of Validate as a bool.
 */
namespace PELVARA.App.Portable.Errors;

public interface IValidatable
{
    bool Validate();
}

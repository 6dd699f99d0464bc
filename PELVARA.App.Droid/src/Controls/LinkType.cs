/*
 * Three link kinds a control can refer to: terms, GDPR and customer service.
 */
namespace PELVARA.App.Droid.Controls;

public enum LinkType
{
    Terms,
    Gdpr,
    CustomerService
}

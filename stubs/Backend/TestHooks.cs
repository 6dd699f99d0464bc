// Backend stand-in, TEST HOOKS ONLY: mapped only when env var PELVARA_BACKEND_TEST_HOOKS=1; lets a test's own call mark a payment paid or choose the next SMS code.
namespace PELVARA.Backend;

/// <summary>
/// What only a test may do to the billing stand-in: mark a payment (ticket purchase, travel fund fill,
/// or card registration) paid, as the payment provider would after the user paid.
/// </summary>
public static class TestHooks
{
    public static void Map(WebApplication app, State s)
    {
        // The payment is named by its correlation id (written to the log when it is created) or its reference.
        app.MapPost("/test/payments/{correlationId}/paid", (string correlationId) =>
        {
            lock (s)
            {
                var p = s.Payments.GetValueOrDefault(correlationId) ?? s.Payments.Values.LastOrDefault(x => x.Reference == correlationId);
                if (p == null) return Results.NotFound();
                p.Paid = true;
                Console.WriteLine($"Billing: payment {p.CorrelationId} marked paid by a test");
                return Results.Ok();
            }
        });
        // The code of the next SMS to a phone, so that a test can type it as the phone's owner reads it.
        app.MapPost("/test/sms/{phone}/code/{code}", (string phone, string code) =>
        {
            lock (s) s.NextSmsCodes[Phones.Normalize(phone)] = code;
            return Results.Ok();
        });
    }
}

namespace form
{
public class BillingForm : MyFormBase
{
}
}

// Stand-in for Unibill's UnibillError: the errors the billing stand-in reports.
public enum UnibillError
{
    ERR_BILLER_NOT_READY,
    ERR_PURCHASE_ALREADY_OWNED,
    ERR_PURCHASE_NOT_PAID
}

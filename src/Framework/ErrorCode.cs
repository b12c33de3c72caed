// Server error_code values the client checks by name; other codes are looked up in ErrorConfig.
public enum ErrorCode
{
    ok = 100000,
    OK = 100000,
    // request_purchase: the order was made (its number is in extra), go on to payment.
    order_path_goods_purchase_limit = 100001
}

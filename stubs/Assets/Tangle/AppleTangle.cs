// Stands in for Unity IAP's generated AppleTangle (the obfuscated Apple root certificate for receipt
// validation). It holds no key: the data is empty.
public static class AppleTangle
{
    public static byte[] Data()
    {
        return new byte[0];
    }
}

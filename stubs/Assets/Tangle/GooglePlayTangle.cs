// Stands in for Unity IAP's generated GooglePlayTangle (the obfuscated Google Play public key for receipt
// validation). It holds no key: the data is empty.
public static class GooglePlayTangle
{
    public static byte[] Data()
    {
        return new byte[0];
    }
}

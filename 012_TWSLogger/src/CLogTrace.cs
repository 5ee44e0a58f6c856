namespace TWS_Logger
{
    public static class CLogTrace
    {
    }
}

namespace PokerNight
{
    //*************************************************************************
    public delegate void TrayCallback(long amount);
}

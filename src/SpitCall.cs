namespace PokerNight
{
    //*************************************************************************
    public delegate void SpitCall();
}

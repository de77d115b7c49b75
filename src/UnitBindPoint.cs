public enum UnitBindPoint
{
    Floor,
    Popup,
    Reciever
}

namespace GatewaySvc
{
    /// <summary>
    /// Аппаратное исполнение шлюза (параметр конфигурации 1).
    /// </summary>
    public enum GatewayType : ushort
    {
        kGwHwVerMM = 1,
        kGwHwVerP = 2,
        kGwHwVerPP = 3,
    }
}

/*
 * Starts with one register and is placed first by Gateway, which gives it bytes 0-1.
 */
namespace GatewaySvc
{
    using System;

    /// <summary>
    /// Регистр Шлюза.
    /// </summary>
    public class GatewayMod : Module
    {
        public GatewayMod(byte id, Gateway parent)
            : base(id, parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            this.Registers.Add(new Register(this));
        }
    }
}

/*
 * Rounds a decimal with Math.Round's default round-half-to-even rule, so 2.345m to 2 places gives
 * 2.34.
 */
using System;

namespace LorraLia.Carsharing.Mobile.Portable
{
    public static class DecimalExtensions
    {
        public static decimal Round(decimal value, int decimals)
        {
            return Math.Round(value, decimals);
        }
    }
}

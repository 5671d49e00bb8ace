// A plain stand-in for the host program's Soneta.Types assembly, which can't be had:
// only the members that the add-on calls.
using System;
using System.Globalization;

namespace Soneta.Types
{
    /// <summary>
    /// An amount in one currency. Amounts of different currencies can't be added.
    /// </summary>
    public class Currency
    {
        public decimal Value { get; }
        public string Symbol { get; }

        public Currency(decimal value) : this(value, "PLN")
        {
        }

        public Currency(decimal value, string symbol)
        {
            Value = value;
            Symbol = symbol;
        }

        public static Currency operator +(Currency a, Currency b)
        {
            if (a.Symbol != b.Symbol)
                throw new InvalidOperationException(String.Format("Nie można dodać kwot w walutach {0} i {1}", a.Symbol, b.Symbol));
            return new Currency(a.Value + b.Value, a.Symbol);
        }

        public override string ToString()
        {
            return Value.ToString("0.00", CultureInfo.InvariantCulture) + " " + Symbol;
        }
    }
}

/*
 * Checks LargeValue, a number kept as a mantissa (Value) times ten to an exponent (Multiple), in
 * sums, products, comparisons, overflow, parsing and display.
 */
using valsano.Core;
using Xunit;

// The big-number rules that every price, income and balance of the game rests on.
public class LargeValueTests
{
    [Fact]
    public void AddsAndSubtractsAcrossExponents()
    {
        // 1.5×10³ + 2 = 1502, and the sum keeps the larger exponent, 3.
        LargeValue sum = new LargeValue(1.5, 3) + new LargeValue(2, 0);
        Assert.Equal(1502, LargeValue.GetDouble(sum), 6);
        Assert.Equal(3, sum.Multiple);

        LargeValue difference = new LargeValue(2, 0) - new LargeValue(1.5, 3);
        Assert.Equal(-1498, LargeValue.GetDouble(difference), 6);
    }

    [Fact]
    public void MultipliesAndDividesByAddingExponents()
    {
        LargeValue product = new LargeValue(2, 3) * new LargeValue(3, 4);
        Assert.Equal(6, product.Value);
        Assert.Equal(7, product.Multiple);

        // Division subtracts exponents (7 − 4 = 3). Dividing by zero hands back the dividend
        // unchanged instead of throwing.
        LargeValue quotient = new LargeValue(6, 7) / new LargeValue(3, 4);
        Assert.Equal(2, quotient.Value);
        Assert.Equal(3, quotient.Multiple);
        Assert.Equal(new LargeValue(6, 7), new LargeValue(6, 7) / 0);
    }

    [Fact]
    public void ComparesByValueNotByWriting()
    {
        // 1×10⁴ is 10000, which lies between 9999 and 10001, so comparison has to align the
        // exponents rather than compare Value alone.
        Assert.True(new LargeValue(1, 4) > new LargeValue(9999, 0));
        Assert.True(new LargeValue(1, 4) < new LargeValue(10001, 0));
        Assert.False(new LargeValue(1, 4) > new LargeValue(1, 4));
        Assert.True(new LargeValue(1, 4) >= new LargeValue(1, 4));
        Assert.True(new LargeValue(-1, 5) < 0);
        Assert.True((LargeValue)0 < new LargeValue(1, -3));
        Assert.True(new LargeValue(1, 3) >= new LargeValue(1000, 0), "equal sums written apart are equal");
    }

    [Fact]
    public void KeepsHugeValuesSafeToAdd()
    {
        // The mantissa's own power of ten moves into Multiple: 1e307 at exponent 5 becomes 1 at
        // 307 + 5 = 312.
        var huge = new LargeValue(1e307, 5);
        LargeValue safe = huge.ConvertSafeAddOfLargeValue;
        Assert.Equal(1, safe.Value, 6);
        Assert.Equal(312, safe.Multiple);
        // 10⁴⁰⁰ is past the range of a double, so GetDouble throws rather than returning infinity.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => LargeValue.GetDouble(new LargeValue(1, 400)));
    }

    [Fact]
    public void ParsesOnlyPlainNumbers()
    {
        Assert.Equal(250, new LargeValue("250").Value);
        // Text that is not a number, empty text included, gives zero rather than an exception.
        Assert.Equal(0, new LargeValue("abc").Value);
        Assert.Equal(0, new LargeValue("").Value);
    }

    [Fact]
    public void ShowsFourDigitGroupsWithTheUnitsOfTheDataFile()
    {
        Assert.Equal("0", ((LargeValue)0).ToViewString());
        // Below 10⁴ a value shows two decimals. Each further four digits move to the next unit, so
        // 12345 becomes 1.23 of 10⁴.
        Assert.Equal("1234.00", ((LargeValue)1234).ToViewString());
        Assert.Equal("1.23万", ((LargeValue)12345).ToViewString());
        Assert.Equal("1.50亿", new LargeValue(1.5, 8).ToViewString());
        Assert.Equal("25.00兆", new LargeValue(2.5, 13).ToViewString());
        Assert.StartsWith("9999.99", new LargeValue(1, 400).ToViewString());
    }
}

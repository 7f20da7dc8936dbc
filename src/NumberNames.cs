using System.Globalization;

public class NumberNames
{
	// Each name is a thousand times the one before, from a million up.
	private static readonly string[] scaleNames = { "Million", "Billion", "Trillion", "Quadrillion", "Quintillion", "Sextillion", "Septillion", "Octillion", "Nonillion", "Decillion" };

	/// <summary>
	/// Under a million, the whole number with group separators ("12,345"); from a million, scaled
	/// to its name ("1.23 Million"); past Decillion, scientific notation.
	/// </summary>
	public string GetNames(double value, int decimals)
	{
		if (value < 1e6)
		{
			return value.ToString("N0", CultureInfo.InvariantCulture);
		}

		double scale = 1e6;
		for (int i = 0; i < scaleNames.Length; i++, scale *= 1000)
		{
			if (value < scale * 1000)
			{
				return (value / scale).ToString("F" + decimals, CultureInfo.InvariantCulture) + " " + scaleNames[i];
			}
		}
		return value.ToString("E" + decimals, CultureInfo.InvariantCulture);
	}
}

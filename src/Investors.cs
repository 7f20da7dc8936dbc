public class Investors
{
	public string name;
	public double investment;
	// Investors held, gained by selling factories to them.
	public double num;

	public Investors(string newName, double newInvestment)
	{
		name = newName;
		investment = newInvestment;
	}

	public double CalculateInvestments(double count)
	{
		return investment * count;
	}

	public double GetTotalInvestments()
	{
		return CalculateInvestments(num);
	}
}

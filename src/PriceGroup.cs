/// <summary>
/// Pairs a PriceType with an integer amount in public mutable fields.
/// </summary>
public class PriceGroup {
	public PriceType type;
	public int amount;
}

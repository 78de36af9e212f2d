/// <summary>
/// A gold product from the billing server's product list.
/// </summary>
public class Product
{
	public int product_idx;
	public string product_id;
	public int product_cost;
	public int product_give_cash;
	public int product_bonus;
}

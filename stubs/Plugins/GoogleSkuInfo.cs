// Stand-in for the Prime31 Google Play billing plug-in's product details (GoogleSkuInfo).
public class GoogleSkuInfo
{
	public string productId { get; private set; }
	public string title { get; private set; }
	public string price { get; private set; }
	public string description { get; private set; }

	internal GoogleSkuInfo( string productId, string title, string price, string description )
	{
		this.productId = productId;
		this.title = title;
		this.price = price;
		this.description = description;
	}
}

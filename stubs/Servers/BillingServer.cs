// Plain stand-in for the game's billing server (billing.example, reached only through WWW): the
// server's date, the product list and purchase verification against the billing stand-in's record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal static class BillingServer
{
	const string PACKAGE = "com.welnebex.dungeon";
	const string OK = "10000";

	/// <summary>Product id, price in won, gold, bonus gold; the third also removes ads.</summary>
	internal static readonly (string id, int won, int gold, int bonus)[] Products = {
		("gold_5000", 5000, 50000, 5000),
		("gold_10000", 10000, 100000, 10000),
		("gold_30000", 30000, 300000, 50000),
	};

	static readonly HashSet<string> sVerified = new HashSet<string>();

	/// <summary>The server's date; null is today (setting STANDIN_DATE=yyyy-MM-dd).</summary>
	internal static DateTime? Date { get; set; }

	static BillingServer()
	{
		DateTime date;
		if (DateTime.TryParseExact(Environment.GetEnvironmentVariable("STANDIN_DATE"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) {
			Date = date;
		}
	}

	internal static string Answer(string path, Dictionary<string, string> form)
	{
		switch (path) {
		case "GetServerTimeToDate":
			return "{\"Item\":[{\"servertime\":\"" + (Date ?? DateTime.Today).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\"}]}";
		case "ProductList":
			return ProductList(form);
		case "PurchaseVerification":
			return Verify(form);
		}
		return Reply("[]", "40000", "잘못된 요청입니다.");
	}

	static string ProductList(Dictionary<string, string> form)
	{
		string package;
		if (!form.TryGetValue("packageName", out package) || package != PACKAGE) {
			return Reply("[{\"productlist\":[]}]", "40003", "App PackageName 이 올바르지 않습니다.");
		}
		IEnumerable<string> products = Products.Select((p, i) => "{\"product_idx\":" + (i + 1) + ",\"product_id\":\"" + p.id + "\",\"product_cost\":" + p.won + ",\"product_give_cash\":" + p.gold + ",\"product_bonus\":" + p.bonus + "}");
		return Reply("[{\"productlist\":[" + string.Join(",", products) + "]}]", OK, "리스트를 받아옵니다.");
	}

	/// <summary>Succeeds once for each purchase the billing stand-in completed (the same purchase json).</summary>
	static string Verify(Dictionary<string, string> form)
	{
		string json;
		form.TryGetValue("json", out json);
		GooglePurchase purchase = GoogleIAB.Completed.Find(p => p.originalJson == json);
		if (purchase == null) {
			return Reply("[]", "40002", "유효하지 않은 구매 정보입니다.");
		}
		if (!sVerified.Add(purchase.purchaseToken)) {
			return Reply("[]", "40004", "이미 지급된 구매입니다.");
		}
		return Reply("[{\"product_id\":\"" + purchase.productId + "\",\"order_id\":\"" + purchase.orderId + "\"}]", OK, "구매가 확인되었습니다.");
	}

	static string Reply(string item, string code, string msg) { return "{\"Item\":" + item + ",\"msg\":\"" + msg + "\",\"msgcode\":\"" + code + "\"}"; }
}

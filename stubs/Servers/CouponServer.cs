// Plain stand-in for the coupon server (coupon.example, reached only through WWW): issues user ids;
// each coupon of the list (setting STANDIN_COUPONS) can be used once per user, remembered across
// restarts in a file of the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

internal static class CouponServer
{
	static int sUsers;

	static string UsedPath { get { return Path.Combine(Application.persistentDataPath, "coupon-server.txt"); } }

	/// <summary>The valid coupon codes (setting STANDIN_COUPONS=CODE1,CODE2).</summary>
	internal static List<string> Coupons = (Environment.GetEnvironmentVariable("STANDIN_COUPONS") ?? string.Empty).Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToList();

	internal static string Answer(string path, Dictionary<string, string> form)
	{
		string user = Field(form, "userId");
		string coupon = Field(form, "couponNum").Trim();
		switch (path) {
		case "becomeCoupon/init/excuteGenerateUser.ctv":
			return Reply("Y", "standin_user_" + ++sUsers);
		case "becomeCoupon/couponUs/excuteChkCoupon.ctv":
			return Check(user, coupon) ?? Reply("NUC", "사용 가능한 쿠폰입니다.");
		case "becomeCoupon/couponUs/excuteUseCoupon.ctv":
			return Check(user, coupon) ?? Reply("Y", "쿠폰을 사용합니다.");
		case "becomeCoupon/couponUs/excuteUseCouponConf.ctv":
			if (Coupons.Contains(coupon)) {
				File.AppendAllText(UsedPath, user + "/" + coupon + "\n");
			}
			return Reply("Y", "쿠폰이 사용되었습니다.");
		}
		return Reply("N", "잘못된 요청입니다.");
	}

	/// <summary>Null when the user may use the coupon, else the refusal.</summary>
	static string Check(string user, string coupon)
	{
		if (!Coupons.Contains(coupon)) {
			return Reply("NEC", "존재하지 않는 쿠폰 번호입니다.");
		}
		if (File.Exists(UsedPath) && File.ReadAllLines(UsedPath).Contains(user + "/" + coupon)) {
			return Reply("AUC", "이미 사용한 쿠폰입니다.");
		}
		return null;
	}

	static string Field(Dictionary<string, string> form, string name)
	{
		string value;
		return form.TryGetValue(name, out value) && value != null ? value : string.Empty;
	}

	static string Reply(string code, string desc) { return "{\"code\":\"" + code + "\",\"desc\":\"" + desc + "\"}"; }
}

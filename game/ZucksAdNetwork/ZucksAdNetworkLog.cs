/*
 * Static helpers that call the Java log class's show and hide methods. Each using block disposes
 * the class handle after its single call.
 */
using UnityEngine;

namespace ZucksAdNetwork
{
	public class ZucksAdNetworkLog : MonoBehaviour
	{
		public static void Show()
		{
			using (AndroidJavaClass klass = new AndroidJavaClass ("net.zucks.util.ZucksLog"))
			{
				klass.CallStatic("show");
			}
		}

		public static void Hide()
		{
			using (AndroidJavaClass klass = new AndroidJavaClass("net.zucks.util.ZucksLog"))
			{
				klass.CallStatic("hide");
			}
		}
	}
}

using System;
using UnityEngine;

namespace ZucksAdNetwork
{
    /// <summary>
    /// 予期しないプラットフォーム用 ZucksBanner実装クラス
    /// </summary>
    public class DummyZucksBannerManager : IZucksBannerManager
    {
        /// <summary>
        /// These events are declared with empty handlers only to satisfy the interface, and nothing
        /// in this class raises them.
        /// </summary>
        public event EventHandler<EventArgs> OnReceiveAd = delegate { };
        public event EventHandler<EventArgs> OnTapAd = delegate { };
        public event EventHandler<EventArgs> OnFailAd = delegate { };

        /*
         * バナー広告読み込み.
         */
        public void LoadBanner(string frameId, PositionX x, PositionY y, AdSizeType adSizeType, bool sizeAdjust, string unityVersion, string pluginVersion)
        {
            Debug.Log("Dummy Load Banner");
        }

        public void HideBanner()
        {
            Debug.Log("Dummy Hide Banner");
        }

        public void DestroyBanner()
        {
            Debug.Log("Dummy Destroy Banner");
        }
    }
}

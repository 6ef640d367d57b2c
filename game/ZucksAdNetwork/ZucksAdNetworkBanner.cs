/*
 * MonoBehaviour front end for a banner ad. Awake picks the Android manager on Android and the
 * dummy elsewhere, then relays the manager's events so subscribers see this component as sender.
 * Show, Hide and OnDestroy forward to that manager, so Awake must run before them. Position, size
 * and frame ids come from serialized inspector fields.
 */
using UnityEngine;
using System;

namespace ZucksAdNetwork
{
    /// <summary>
    /// These values are sent to Java as ordinals (LEFT 0, CENTER 1, RIGHT 2), so reordering the
    /// members changes the placement.
    /// </summary>
    public enum PositionX
    {
        LEFT,
        CENTER,
        RIGHT
    }

    /// <summary>
    /// The same ordinal rule applies here: TOP 0, MIDDLE 1, BOTTOM 2.
    /// </summary>
    public enum PositionY
    {
        TOP,
        MIDDLE,
        BOTTOM
    }

    public enum AdSizeType
    {
        BANNER,
        DOUBLE_BANNER,
        RECTANGLE_BANNER
    }

    /// <summary>
    /// バナー表示を行うクラス
    /// </summary>
    public class ZucksAdNetworkBanner : MonoBehaviour
    {

        /// <summary>
        /// 広告IDを格納するクラス。
        /// </summary>
        [Serializable]
        internal class FrameId
        {
            /// <summary>
            /// Each platform has its own frame id, set in the inspector.
            /// </summary>
            [SerializeField]
            internal string android;
            [SerializeField]
            internal string iOS;
        }

        public event EventHandler<EventArgs> OnReceiveAd = delegate { };
        public event EventHandler<EventArgs> OnTapAd = delegate { };
        public event EventHandler<EventArgs> OnFailAd = delegate { };

        [SerializeField]
        private FrameId frameId;

        [SerializeField]
        private PositionX x = PositionX.CENTER;

        [SerializeField]
        private PositionY y = PositionY.BOTTOM;

        [SerializeField]
        internal bool sizeAdjust = false;

        [SerializeField]
        private AdSizeType adSizeType = AdSizeType.BANNER;

        private IZucksBannerManager bannerManager;

        /*
         * Banner実装クラス初期化
         */
        private void Awake()
        {
            // The Android manager needs the Android Java classes; other platforms get the dummy.
            if (Application.platform == RuntimePlatform.Android)
                bannerManager = new AndroidZucksBannerManager();
            else
                bannerManager = new DummyZucksBannerManager();
            // Each relay replaces the manager as sender with this component, so handlers receive
            // the scene object instead.
            bannerManager.OnReceiveAd += (sender, args) => { OnReceiveAd(this, args); };
            bannerManager.OnTapAd += (sender, args) => { OnTapAd(this, args); };
            bannerManager.OnFailAd += (sender, args) => { OnFailAd(this, args); };
        }

        /*
         * バナー広告読み込み.
         */
        public void Show()
        {
            // Only the android entry is read and passed, whatever the platform.
            string androidFrameId = frameId.android;
            bannerManager.LoadBanner(androidFrameId, x, y, adSizeType, sizeAdjust, Application.unityVersion, Settings.PluginVersion);
        }

        /*
         * バナー非表示
         */
        public void Hide()
        {
            bannerManager.HideBanner();
        }

        void OnDestroy()
        {
            // This releases the banner when the GameObject is destroyed, and on Android the
            // manager cannot be used afterwards.
            bannerManager.DestroyBanner();
        }
    }
}

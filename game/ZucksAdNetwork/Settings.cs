using UnityEngine;

namespace ZucksAdNetwork
{
    /// <summary>
    /// Zucks SDK の設定を表すクラス
    /// </summary>
    internal class Settings
    {
        /// <summary>
        /// プラグインのバージョン
        /// </summary>
        public const string PluginVersion = "2.1.5";
    }
}

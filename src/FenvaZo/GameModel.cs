/*
 * Serializable game entry with its identifiers, URL scheme and the assets that promote it.
 */
using System;

namespace FenvaZo
{
    [Serializable]
    public class GameModel
    {
        public string id;
        public string name;
        public string cf_bundle_url_schemes;
        public AssetModel[] promote_assets;
    }
}

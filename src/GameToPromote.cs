/*
 * Serializable promoted game, with per-platform store identifiers and a URL scheme.
 */
using System;

[Serializable]
public class GameToPromote
{
    public string id;
    public string name;
    public long apple_id;
    public string bundle_id;
    public string bundle_id_android;
    public string cf_bundle_url_schemes;
}

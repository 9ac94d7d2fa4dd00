/*
 * Serializable record of one promoted asset: its file location, tracking links, format and the
 * game it promotes.
 */
using System;

[Serializable]
public class AssetModel
{
    public int id;
    public string file_path;
    public string file_url;
    
    public string tracking_link;
    public string tracking_impression;
    public string cp_format;

    public GameToPromote game;
}

// Stand-in for the publisher's cross-promotion server: answers with a small catalogue of promoted games.
public static class CrossPromoServer
{
    /// <summary>The catalogue as the server sends it: games, each with the assets that promote another game.</summary>
    public static string Get(string url) => @"{""games"":[{""id"":""1"",""name"":""catalogue"",""promote_assets"":[
        {""id"":11,""file_path"":""promo/puzzle.mp4"",""file_url"":""https://cdn.example.invalid/promo/puzzle.mp4"",""cp_format"":""video"",
         ""game"":{""id"":""2"",""name"":""Puzzle Garden"",""bundle_id"":""com.example.puzzlegarden"",""bundle_id_android"":""com.example.puzzlegarden""}}]}]}";
}

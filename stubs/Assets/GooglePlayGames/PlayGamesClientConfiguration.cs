// Stands in for the Google Play Games plugin's PlayGamesClientConfiguration: the sign-in options, built by its
// Builder. The scripts set none, so it carries none.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

//ランキング サインイン状態
public enum RankingLoginState{
    /// <summary>
    /// NONE means the authentication callback has not arrived yet, not that it failed.
    /// </summary>
    NONE = 0,
    OK,
    ERROR,
}

/*
 * Declares getters for player stats: average session length, session count, days since last play,
 * purchase count, percentiles and spend or churn probabilities.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface PlayerStats {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }
}

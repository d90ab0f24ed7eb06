using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the clock's carry, domain scalars, holdings, payouts, ranks and
/// the market's odds.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ClockCarriesSecondsIntoMinutesAndMinutesIntoHours()
    {
        // 09:00:59 ticks to 09:01:00, a carry into the minutes; 09:59:59 carries twice, into the
        // minutes and then the hours.
        var time = new Clock.ClockTime { m_hour = 9, m_minute = 0, m_second = 59 };
        time.Tick();
        Assert.Equal("09:01:00", time.ToString());
        time = new Clock.ClockTime { m_hour = 9, m_minute = 59, m_second = 59 };
        time.Tick();
        Assert.Equal("10:00:00", time.ToString());
    }

    [Fact]
    public void ScalarComesFromTheDomainNameAndIsOneForANameNotListed()
    {
        Assert.Equal(1.3f, StockSpawner.GetScalar("www.boo.com"));
        Assert.Equal(1f, StockSpawner.GetScalar("www.example.com"));
    }

    [Fact]
    public void RemovalIsCappedAtWhatIsHeldAndAnUnknownNameRemovesNothing()
    {
        Play.Game();
        Stockpile stockpile = Play.Find<Stockpile>();
        stockpile.AddStock("www.boo.com", 3);
        // Asking for 5 when 3 are held removes and returns just 3; a name never added returns 0.
        Assert.Equal(3, stockpile.RemoveStocks("www.boo.com", 5));
        Assert.Equal(0, stockpile.RemoveStocks("www.pets.com", 1));
        // The emptied holding still shows in the frame's printout at x0, and HoldingStock stays
        // false for a name never added.
        Assert.Contains("Stock(Clone): www.boo.com x0", Play.Do("wait 1"));
        Assert.False(stockpile.HoldingStock("www.pets.com"));
    }

    [Fact]
    public void PayoutIsSharesTimesCapitalisationScalarAndPriceDoubledByTheCapitalisationPerk()
    {
        Play.Game();
        Wallet wallet = Play.Find<Wallet>();
        // With capitalisation 1 the payout is 10 × 1 × 1.3 × 0.5 = 6.5; the perk doubles it to 13.
        wallet.m_PlayerDataRef.m_Capitalisation = 1;
        Assert.Equal(6.5f, wallet.SellStock(10, "www.boo.com", 1.3f, 0.5f), 4);
        wallet.m_PlayerDataRef.m_CurrentPerks.Add(wallet.m_CapitalisationPerk);
        Assert.Equal(13f, wallet.SellStock(10, "www.boo.com", 1.3f, 0.5f), 4);
        // m_CurrentSales adds up both sales: 6.5 + 13 = 19.5, compared to 4 decimal places.
        Assert.Equal(19.5f, wallet.m_CurrentSales, 4);
    }

    /// <summary>
    /// Each row puts the sales one above the row before's level, so 100000 itself still gives the
    /// lowest rank and 100001 gives the next.
    /// </summary>
    [Theory]
    [InlineData(100000, "Penny Pincher", 0)]
    [InlineData(100001, "Sales Rep", 1)]
    [InlineData(500001, "Partner", 2)]
    [InlineData(1000001, "CEO", 3)]
    public void RankAndPictureFollowTheMoneyMade(float _sales, string _rank, int _picture)
    {
        Play.Game();
        // Inactive objects are included in the search, so the end screen is found even while it is
        // hidden.
        EndSystem end = Play.Find<EndSystem>(true);
        end.m_WalletRef.m_CurrentSales = _sales;
        end.CreateEndingText();
        Assert.Equal(_rank, end.m_RankText.text);
        Assert.Same(end.EndingImages[_picture], end.m_EndingImage.sprite);
        // The float is joined with its default formatting, so 100000 appears as "$100000".
        Assert.Contains("You made $" + _sales + " across the 5 days", end.m_EndingText.text);
    }

    [Fact]
    public void MarketRisesHoldsAndFallsByEachDaysOdds()
    {
        Play.Game();
        StockMarket market = Play.Find<StockMarket>();
        // The private text field is read by reflection. A leading ▲ counts as a rise, a leading ▼
        // as a fall, and anything else as a hold.
        TMPro.TMP_Text current = (TMPro.TMP_Text)typeof(StockMarket).GetField("m_currentText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(market);
        // Each tuple gives a day with its expected share of rises and holds; falls take the rest,
        // for example day 5 gives 1 − 0.75 − 0.15 = 0.10.
        foreach (var (day, up, hold) in new[] { (5, 0.75, 0.15), (2, 0.33, 0.33), (1, 0.25, 0.10) })
        {
            market.SetDay(day);
            // Seeding with the day makes each run repeat exactly. Over 4000 rolls each share must
            // fall within 0.03 of its expected value.
            Random.InitState(day);
            int rises = 0, holds = 0, rolls = 4000;
            for (int i = 0; i < rolls; i++)
            {
                market.UpdateValue();
                rises += current.text.StartsWith("▲") ? 1 : 0;
                holds += current.text.StartsWith("▼") || current.text.StartsWith("▲") ? 0 : 1;
            }
            Assert.InRange(rises / (double)rolls, up - 0.03, up + 0.03);
            Assert.InRange(holds / (double)rolls, hold - 0.03, hold + 0.03);
        }
    }
}

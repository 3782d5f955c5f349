/*
 * Connects to Tapjoy, shows its offerwall placement (requesting the content first when it isn't
 * ready) and turns the Tapjoy currency balance into gems: a positive balance is spent and added to
 * the gems on screen.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyManager : Singleton<TapjoyManager>
{
    public static TapjoyManager Getinstance()
    {
        return Instance;
    }

    private const string OfferwallPlacement = "Offerwall";
    private TJPlacement offerwall;

    void Start()
    {
        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
        TJPlacement.OnContentReady += HandleContentReady;
        Tapjoy.Connect();
        offerwall = TJPlacement.CreatePlacement(OfferwallPlacement);
    }

    void OnDestroy()
    {
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        TJPlacement.OnContentReady -= HandleContentReady;
    }

    public void PlacementContentReady()
    {
        if (offerwall.IsContentReady())
        {
            offerwall.ShowContent();
        }
        else
        {
            offerwall.RequestContent();
        }
    }

    void HandleContentReady(TJPlacement placement)
    {
        if (placement == offerwall)
        {
            offerwall.ShowContent();
        }
    }

    public void GetCurrencyBalance()
    {
        Tapjoy.GetCurrencyBalance();
    }

    void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
        if (balance <= 0)
        {
            return;
        }

        Tapjoy.SpendCurrency(balance);
        GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Dia, (ulong)balance);
        GameManager.instance.SetMoney();
    }
}

/*
 * Sets up in-app purchasing when the object starts and turns each completed purchase into a grant
 * of gold, diamonds or honor on the player. InitializePurchasing registers eighteen consumable
 * products and hands them to Unity IAP. Unity IAP then calls back OnInitialized, which fills the
 * two static fields, or OnInitializeFailed, which leaves them null. BuyProductID and
 * RestorePurchase do nothing beyond logging until both fields are set. After a purchase,
 * ProcessPurchase matches the product id to a fixed amount, adds it to PlayerController, refreshes
 * the matching text, saves and reports the purchase complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// InAppPurchaser
/// 
/// 인앱 결재 클래스
/// </summary>
public class InAppPurchaser : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Static, so once any instance gets OnInitialized, every instance sees the store as ready.
    /// Both fields stay null until that callback, so IsInitialized stays false meanwhile and also
    /// after a failed initialization.
    /// </summary>
    private static IStoreController storeController;
    private static IExtensionProvider extensionProvider;

    #region 인앱 결재 아이템 아이디
    /// <summary>
    /// Each id string serves three roles: it is registered with the stores, matched in the
    /// ProcessPurchase switch and passed by callers to BuyProductID. Being const lets the ids act
    /// as case labels.
    /// </summary>
    public const string gold_1 = "gold_1";
    public const string gold_2 = "gold_2";
    public const string gold_3 = "gold_3";
    public const string gold_4 = "gold_4";
    public const string gold_5 = "gold_5";
    public const string gold_6 = "gold_6";

    public const string dia_1 = "dia_1";
    public const string dia_2 = "dia_2";
    public const string dia_3 = "dia_3";
    public const string dia_4 = "dia_4";
    public const string dia_5 = "dia_5";
    public const string dia_6 = "dia_6";

    public const string honor_1 = "honor_1";
    public const string honor_2 = "honor_2";
    public const string honor_3 = "honor_3";
    public const string honor_4 = "honor_4";
    public const string honor_5 = "honor_5";
    public const string honor_6 = "honor_6";
    #endregion

    #region 시작 인앱 퍼커스 초기화 함수
    /// <summary>
    /// Start
    /// 
    /// 시작 인앤 퍼커스 초기화 함수 호출
    /// </summary>
    void Start()
    {
        // Initialization finishes asynchronously, so a purchase started before OnInitialized
        // arrives only logs "Not initialized".
        InitializePurchasing();
    }
    #endregion

    #region 초기화 상태
    /// <summary>
    /// IsInitialized
    /// 
    /// 초기화 상태
    /// 컨트롤러 확인
    /// 확장시켜주는 함수 확인
    /// </summary>
    /// <returns></returns>
    private bool IsInitialized()
    {
        // Both fields are assigned together in OnInitialized, so both being non-null means that
        // callback has run.
        return storeController != null && extensionProvider != null;
    }
    #endregion

    #region 인앱 퍼커스 초기화 함수
    /// <summary>
    /// InitializePurchasing
    /// 
    /// 인앤 퍼커스 초기화 함수
    /// 초기화 되었는지 확인
    /// 함수 실행
    /// 스토어에 올려준 product확인
    /// 구매 목록 설정
    /// </summary>
    public void InitializePurchasing()
    {
        // The check only looks at the callback's result, so a call made after OnInitialized
        // returns at once and nothing is registered twice.
        if (IsInitialized())
        {
            return;
        }

        // StandardPurchasingModule supplies the platform store the builder configures.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The same string serves as the generic id and as the store-specific id for both
        // AppleAppStore and GooglePlay. Consumable means the item can be bought again and again.
        builder.AddProduct(gold_1, ProductType.Consumable, new IDs { { gold_1, "AppleAppStore" }, { gold_1, "GooglePlay" } });
        builder.AddProduct(gold_2, ProductType.Consumable, new IDs { { gold_2, "AppleAppStore" }, { gold_2, "GooglePlay" } });
        builder.AddProduct(gold_3, ProductType.Consumable, new IDs { { gold_3, "AppleAppStore" }, { gold_3, "GooglePlay" } });
        builder.AddProduct(gold_4, ProductType.Consumable, new IDs { { gold_4, "AppleAppStore" }, { gold_4, "GooglePlay" } });
        builder.AddProduct(gold_5, ProductType.Consumable, new IDs { { gold_5, "AppleAppStore" }, { gold_5, "GooglePlay" } });
        builder.AddProduct(gold_6, ProductType.Consumable, new IDs { { gold_6, "AppleAppStore" }, { gold_6, "GooglePlay" } });

        builder.AddProduct(dia_1, ProductType.Consumable, new IDs { { dia_1, "AppleAppStore" }, { dia_1, "GooglePlay" } });
        builder.AddProduct(dia_2, ProductType.Consumable, new IDs { { dia_2, "AppleAppStore" }, { dia_2, "GooglePlay" } });
        builder.AddProduct(dia_3, ProductType.Consumable, new IDs { { dia_3, "AppleAppStore" }, { dia_3, "GooglePlay" } });
        builder.AddProduct(dia_4, ProductType.Consumable, new IDs { { dia_4, "AppleAppStore" }, { dia_4, "GooglePlay" } });
        builder.AddProduct(dia_5, ProductType.Consumable, new IDs { { dia_5, "AppleAppStore" }, { dia_5, "GooglePlay" } });
        builder.AddProduct(dia_6, ProductType.Consumable, new IDs { { dia_6, "AppleAppStore" }, { dia_6, "GooglePlay" } });

        builder.AddProduct(honor_1, ProductType.Consumable, new IDs { { honor_1, "AppleAppStore" }, { honor_1, "GooglePlay" } });
        builder.AddProduct(honor_2, ProductType.Consumable, new IDs { { honor_2, "AppleAppStore" }, { honor_2, "GooglePlay" } });
        builder.AddProduct(honor_3, ProductType.Consumable, new IDs { { honor_3, "AppleAppStore" }, { honor_3, "GooglePlay" } });
        builder.AddProduct(honor_4, ProductType.Consumable, new IDs { { honor_4, "AppleAppStore" }, { honor_4, "GooglePlay" } });
        builder.AddProduct(honor_5, ProductType.Consumable, new IDs { { honor_5, "AppleAppStore" }, { honor_5, "GooglePlay" } });
        builder.AddProduct(honor_6, ProductType.Consumable, new IDs { { honor_6, "AppleAppStore" }, { honor_6, "GooglePlay" } });
        // The outcome comes back through OnInitialized or OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }
    #endregion

    #region 인앱 퍼커스 결제 함수
    /// <summary>
    /// BuyProductID
    /// 
    /// 인앱 퍼커스 결제 처리 함수
    /// 초기화 상태가 맞으면
    /// 인식시킨 아이템 아이디로 가져옴
    /// 아이템과 결재 아이템 상태 확인
    /// 가져온 프로덕트를 결재상태
    /// 초기화 상태가 아니면
    /// return
    /// </summary>
    /// <param name="productId"></param>
    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                // WithID yields null for an id that was never registered, which the next check
                // handles.
                Product product = storeController.products.WithID(productId);

                // availableToPurchase is false when the store did not confirm the product, so the
                // buy is refused and logged.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // Only starts the purchase; the result arrives later through ProcessPurchase
                    // or OnPurchaseFailed.
                    storeController.InitiatePurchase(product);
                }

                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (System.Exception e)
        {
            // Exceptions are only logged, so the caller gets no signal that the purchase did not
            // start.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }
    #endregion

    #region 구매 복원
    /// <summary>
    /// RestorePurchase
    /// 
    /// 인앤 퍼커스 구매내용 복원 함수
    /// 초기화 상태가 아니면 return 아니면 restore진행
    /// </summary>
    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");

            return;
        }

        // Restore is only tried on iPhone and macOS players, through the Apple extension; every
        // other platform just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions(
                (result) => {
                    // The callback only logs the result flag; nothing else acts on it.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                }
            );
        }

        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    #endregion

    #region 초기화 성공
    /// <summary>
    /// OnInitialized
    /// 
    /// 인앤 퍼커스를 초기화 할 수 있는 경우
    /// Pass가 true면 초기화 성공
    /// 대입시킨 컨트롤러 통하여 확장시켜주는 함수 호출
    /// </summary>
    /// <param name="sc"></param>
    /// <param name="ep"></param>
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");
        // Filling both fields here is what makes IsInitialized true for later buy and restore
        // calls.
        storeController = sc;
        extensionProvider = ep;
    }
    #endregion

    #region 초기화 실패
    /// <summary>
    /// OnInitializeFailed
    /// 
    /// 인앤 퍼커스를 초기화 할 수 없는 경우
    /// 실패 이유가 있으면 이유와 같이 출력 시켜줌.
    /// </summary>
    /// <param name="reason"></param>
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        // The fields are left null, so later buy and restore calls log "Not initialized".
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }
    #endregion

    #region 결재 처리
    /// <summary>
    /// ProccessPurchase
    /// 
    /// 구매 정보 처리
    /// 결제 성공이벤트
    /// 결제의 결과를 처리할 수 있는 상태를 알림
    /// 아이템 정보를 가져옴
    /// 구매당시 구매 정보를 가져옴
    /// 조건
    /// 프로덕트의 정보와 정의순서가 맞으면
    /// 결재가 완료됨
    /// 소모성 아이템이기 때문에 증가 시켜줌
    /// 전처리 실패
    /// 조건
    /// 구매 정보가 이상하다거나 하면
    /// 실패
    /// 값 저장
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Unity IAP calls this once a purchase succeeds. The amount granted depends only on the
        // generic product id.
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // An id with no matching case adds nothing but still falls through to Save and Complete.
        switch (args.purchasedProduct.definition.id)
        {
            case gold_1:
                // The gold packs add 100,000, 500,000, 1,000,000, 5,000,000, 7,000,000 or
                // 10,000,000, from gold_1 to gold_6. For example, gold_3 adds 1,000,000, then
                // GetGoldText updates the shown amount.
                PlayerController.instance.gold += 100000;
                PlayerController.instance.GetGoldText();
                break;
            case gold_2:
                PlayerController.instance.gold += 500000;
                PlayerController.instance.GetGoldText();
                break;
            case gold_3:
                PlayerController.instance.gold += 1000000;
                PlayerController.instance.GetGoldText();
                break;
            case gold_4:
                PlayerController.instance.gold += 5000000;
                PlayerController.instance.GetGoldText();
                break;
            case gold_5:
                PlayerController.instance.gold += 7000000;
                PlayerController.instance.GetGoldText();
                break;
            case gold_6:
                PlayerController.instance.gold += 10000000;
                PlayerController.instance.GetGoldText();
                break;
            case dia_1:
                // The diamond packs add 100, 500, 1,000, 5,000, 7,000 or 10,000, from dia_1 to
                // dia_6.
                PlayerController.instance.diamond += 100;
                PlayerController.instance.GetDiamondText();
                break;
            case dia_2:
                PlayerController.instance.diamond += 500;
                PlayerController.instance.GetDiamondText();
                break;
            case dia_3:
                PlayerController.instance.diamond += 1000;
                PlayerController.instance.GetDiamondText();
                break;
            case dia_4:
                PlayerController.instance.diamond += 5000;
                PlayerController.instance.GetDiamondText();
                break;
            case dia_5:
                PlayerController.instance.diamond += 7000;
                PlayerController.instance.GetDiamondText();
                break;
            case dia_6:
                PlayerController.instance.diamond += 10000;
                PlayerController.instance.GetDiamondText();
                break;
            case honor_1:
                // The honor packs add 10,000, 50,000, 100,000, 500,000, 700,000 or 1,000,000, from
                // honor_1 to honor_6.
                PlayerController.instance.honor += 10000;
                PlayerController.instance.GetHonorText();
                break;
            case honor_2:
                PlayerController.instance.honor += 50000;
                PlayerController.instance.GetHonorText();
                break;
            case honor_3:
                PlayerController.instance.honor += 100000;
                PlayerController.instance.GetHonorText();
                break;
            case honor_4:
                PlayerController.instance.honor += 500000;
                PlayerController.instance.GetHonorText();
                break;
            case honor_5:
                PlayerController.instance.honor += 700000;
                PlayerController.instance.GetHonorText();
                break;
            case honor_6:
                PlayerController.instance.honor += 1000000;
                PlayerController.instance.GetHonorText();
                break;
        }
        // Saving before returning Complete stores the grant before the purchase is reported as
        // finished.
        PlayerController.instance.Save();
        // Complete tells Unity IAP the purchase is fully handled, so it is not delivered to this
        // method again.
        return PurchaseProcessingResult.Complete;
    }
    #endregion

    #region 구매 실패
    /// <summary>
    /// OnPurchaseFailed
    /// 
    /// 구매 실패시 처리
    /// 구매 실패시
    /// </summary>
    /// <param name="product"></param>
    /// <param name="failureReason"></param>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // storeSpecificId equals the product id here, because both stores were registered with the
        // same string.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    #endregion
}

using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;
using EVP;

/// <summary>
/// Runs the car selection screen. carIndex reads and writes DataManager.currentCar, so the chosen
/// car carries over to the game and to later visits. The arrows switch which car in carsArray is
/// active and call mUpdate, which refreshes the buttons, the price label, the locked panel and the
/// stat bars. Buying takes the price from diamonds and marks the car as bought. Play starts the
/// game only for a free car, and off mobile platforms every car below maxCars counts as free.
/// </summary>
public class Garage : CustomUnitySingleton<Garage> {

	public GameObject buyButton;
	public Text buyLabel;

	public GameObject[] carsArray;
	public GameObject[] carsPerformance;

	public Image speedFill;
	public Image accFill;
	public Image handlingFill;

	public GameObject garageObject;
	public GameObject leftButton;
	public GameObject lockedCarPanel;
	public GameObject menuPanel;
	public GameObject playButton;
	public GameObject rightButton;
	public GameObject specialHudLife;
	public GameObject specialHudTime;
	public GameObject specialTextLife;
	public GameObject specialTextTime;

	public VehicleCameraController vehicleCamera;

	private int carHealthDifference;

	public int speedConst = 1;
	public int accConst = 1;
	public int handlingConst = 1;

	/// <summary>
	/// Cars at this index or above show the locked panel and can be neither played nor bought.
	/// </summary>
	internal int maxCars = 25;

	/// <summary>
	/// Indexed directly by carIndex; for example, car 2 costs 3000.
	/// </summary>
	private int[] localCarPrice = new int[] {
		0,
		1000,
		3000,
		5000,
		10000,
		15000,
		20000,
		25000,
		30000,
		45000,
		50000,
		60000,
		70000,
		75000,
		80000,
		85000,
		90000,
		95000,
		100000,
		110000,
		120000,
		130000,
		140000,
		150000,
		160000,
		170000,
		180000
	};

	/// <summary>
	/// Car 0, bought cars, and any car on a non-mobile platform are playable, as long as the index
	/// is below maxCars.
	/// </summary>
	private bool isCarFree {
		get {
			return (carIndex == 0 || 
				DataManager.Instance.persistentObject.boughtCars [carIndex] || 
				!GameManager.isMobilePlatform) && 
			carIndex < maxCars;
		}
	}

	/// <summary>
	/// Buyable only on mobile, for an unbought car other than car 0 below maxCars, so isCarBuyable
	/// and isCarFree are never both true.
	/// </summary>
	private bool isCarBuyable {
		get {
			return carIndex != 0 && 
			!DataManager.Instance.persistentObject.boughtCars [carIndex] &&
			GameManager.isMobilePlatform && 
			carIndex < maxCars;
		}
	}
	
	private int carIndex { 
		
		get{return DataManager.Instance.currentCar;}
		set { DataManager.Instance.currentCar = value;}
	}

	private int carPrice{
	
		get{return localCarPrice[carIndex];}
	
	}

	protected override void Start(){
		// The buttons are wired here in code, so these handlers stay private.
		playButton.GetComponent<Button>().onClick.AddListener(clickNext);
		buyButton.GetComponent<Button>().onClick.AddListener(clickBuy);
		leftButton.GetComponent<Button>().onClick.AddListener(clickLeft);
		rightButton.GetComponent<Button>().onClick.AddListener(clickRight);
	}

	void OnEnable () {

        UserInterface.Instance.setPanelEnabled();
		UserInterface.Instance.setBasePanel (menuPanel);

		garageObject.SetActive (true);
		
		// Only the car at the saved index is shown when the screen opens.
		for (int i = 0; i < carsArray.Length; i++) {
			carsArray [i].SetActive (i == carIndex);
		}
	

		mUpdate ();

	}

	void OnDisable () {
		if (garageObject != null)
			garageObject.SetActive(false);
	}

	void clickNext () {
		if (isCarFree)
			UserInterface.Instance.changeScreen (ScreenName.Game, null, null);
	}

	void clickRight () {

		if (carIndex < carsArray.Length-1 ) {

			carsArray [carIndex].SetActive (false);
			// The pre-increment writes the new index through to DataManager before the next car is
			// shown.
			carsArray [++carIndex].SetActive (true);
			mUpdate ();
		}

	}

	void clickLeft () {

		if (carIndex > 0) {
		
			carsArray [carIndex].SetActive (false);
			carsArray [--carIndex].SetActive (true);
			mUpdate ();
		}


	}

	private void mUpdate () {

		// This assignment writes back the same value, since carIndex already reads
		// DataManager.currentCar.
		DataManager.Instance.currentCar = carIndex;

		leftButton.SetActive (carIndex != 0);
		rightButton.SetActive (carIndex != carsArray.Length - 1 );
		buyButton.SetActive (isCarBuyable);

		// The price text is updated even when the buy button is hidden.
		buyLabel.text = carPrice.ToString();

		playButton.SetActive (isCarFree);

		lockedCarPanel.SetActive ( carIndex >= maxCars );

		FillBars ();
	}

	void clickBuy () {

		// Without enough diamonds nothing is spent and the store opens.
		if (DataManager.Instance.persistentObject.diamonds >= carPrice) {
			
			DataManager.Instance.persistentObject.diamonds -= carPrice;

            PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("BuyNewSkin", new System.Collections.Generic.Dictionary<string, object>() { { "Index", "_" + carIndex }, { "Value" , carPrice}});

            DataManager.Instance.persistentObject.boughtCars[carIndex] = true;

			mUpdate();
			
		} else {
			
			UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
			
		}
	
	}

	public void FillBars(){

		float speed = carsArray [carIndex].GetComponent<CarSpecials>().speed;
		float acceleration = carsArray [carIndex].GetComponent<CarSpecials>().acceleration;
		float handling = carsArray [carIndex].GetComponent<CarSpecials>().handling;

		// Each bar animates its x-scale to stat/25 over one second, so a speed of 10 scales to 0.4
		// and 25 fills the bar.
		speedFill.transform.DOScaleX (speed / 25, 1);
		accFill.transform.DOScaleX (acceleration / 25, 1);
		handlingFill.transform.DOScaleX (handling / 25, 1);

		
	}
}

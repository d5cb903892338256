/*
 * Shows a random car fact in a UI Text. Start fills a fixed list of 30 facts and shows one at
 * once; GameController calls NewFunnyFact again when the player goes back to the menu from pause
 * or replays. The list must be filled before NewFunnyFact runs, because that method indexes it
 * directly, and T_Funny_Fact must be assigned in the inspector. Each pick is independent, so the
 * same fact can come up twice in a row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FunnyFactsController : MonoBehaviour {

	[Header("Funny Fact Text")]
	public Text T_Funny_Fact;
	/// <summary>
	/// Created in Start rather than at declaration, so it stays null until Start has run, and a
	/// NewFunnyFact call before then would fail.
	/// </summary>
	private List<string> Facts;

	void Start () {

		Facts = new List<string>();
		// Filling must come before the first pick, which draws from whatever the list holds at
		// that moment.
		InitFacts ();
		NewFunnyFact ();
	}

	/// <summary>
	/// Appends without clearing, so a second call would hold every fact twice.
	/// </summary>
	void InitFacts(){

		Facts.Add ("There are 1 billion cars currently in use on earth");
		Facts.Add ("About 165,000 cars are produced every day");
		Facts.Add ("It would take less than 6 months to get to the Moon by car at 60mph (95km/h)");
		Facts.Add ("Up to 19 girls can be crammed into a smart car");
		Facts.Add ("The average car has 30,000 parts");
		Facts.Add ("92 % of all new sold cars in Brazil use ethanol as fuel, which is produced from sugar cane");
		Facts.Add ("75% of cars that Rolls - Royce has ever produced are still on the road today");
		Facts.Add ("Volkswagen owns Bentley, Bugatti, Lamborghini, Audi, Ducati and Porsche");
		Facts.Add ("The average American spends about 38 hours a year stuck in traffic");
		Facts.Add ("The first car accident occurred in 1891, in Ohio");
		Facts.Add ("The odds of dying in a car accident are around 1 in 5,000");
		Facts.Add ("When the car radio was introduced, some states wanted to ban it arguing that it could cause accidents");
		Facts.Add ("It is a criminal offence to drive around in a dirty car in Russia");
		Facts.Add ("Car wrecks are the number one cause of death for Americans under 35");
		Facts.Add ("in Turkmenistan, car drivers are entitled to 120 Liters(31 gal.) of free petrol a month");
		Facts.Add ("There are more cars than people in Los Angeles");
		Facts.Add ("The inventor of the cruise control was blind");
		Facts.Add ("The vehicle with the highest mileage covered a total of 2,850,000 miles (4,586,630 km)");
		Facts.Add ("The world's fastest street-legal production car is the Bugatti Veyron Super Sport, at 267 mph (431 km/h)");
		Facts.Add ("In 1941, Henry Ford made a car out of soybeans");
		Facts.Add ("Most new cars fake engine noise through speakers. They are quite silent otherwise");
		Facts.Add ("Honking your car horn, except in an emergency, is illegal in NYC");
		Facts.Add ("95% of a car's lifetime is spent parked");
		Facts.Add ("During a car crash, 40% of drivers never even hit the brakes");
		Facts.Add ("It costs US$8,876 per year to own and maintain an average car in the U.S. That's US$443,800 in 50 years");
		Facts.Add ("In 2012, Nevada became the first state to issue licenses for self-driving cars");
		Facts.Add ("Up to 80% of an average car is recyclable");
		Facts.Add ("In 1900, 40% of American cars were powered by steam, 38% by electricity, and 22% by gasoline");
		Facts.Add ("35% of the world's population drives on the left side of the road");
		Facts.Add ("The average Bugatti customer has about 84 cars, 3 jets and one yacht");
	}

	void Update () {
		
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so Random_ID falls in
	/// 0..Facts.Count-1.
	/// </summary>
	public void NewFunnyFact(){

		// With the 30 facts added in InitFacts this yields 0 to 29, one fresh draw per call.
		int Random_ID = Random.Range (0, Facts.Count);

		T_Funny_Fact.text = Facts[Random_ID];
	}

}

/*
 * On start, fills two UI texts, found by name, with the application's product and company names.
 */
using UnityEngine;
using UnityEngine.UI;

public class Company : MonoBehaviour
{

	Text setText;

	void Start ()
	{
		setText = GameObject.Find ("TitleGame").GetComponent<Text> ();
		setText.text = Application.productName;
		setText = GameObject.Find ("LabelCompany").GetComponent<Text> ();
		setText.text = Application.companyName;
	}
}

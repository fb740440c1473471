/*
 * Keeps at most one menu object visible, looked up by GameObject name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMng : MonoBehaviour {

	public GameObject[] MenuObjects;
	
	private Dictionary<string, GameObject> menuBank;
	private GameObject currentMenu;
	
	private int var;
	
	void Start () {
		
		menuBank = new Dictionary<string, GameObject>();
		
		// Registers each entry under its name and hides it; duplicate names make Add throw.
		for(int i = 0; i < MenuObjects.Length; i++) {
			menuBank.Add(MenuObjects[i].name, MenuObjects[i]);
			MenuObjects[i].SetActive(false);
		}
		
	}

	public void ShowMenu(string MenuName){
		
		// The previous menu is hidden even when the new name is unknown, which leaves none shown.
		if(currentMenu != null){
			currentMenu.SetActive(false);
		}
		
		if(menuBank.ContainsKey(MenuName)){
			currentMenu = menuBank[MenuName];
	
			currentMenu.SetActive(true);
		}else{
			Debug.LogWarning("Menu name not valid");
		}
		
	}
}

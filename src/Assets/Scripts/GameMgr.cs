/*
 * Switches the screen shown by the MenuMng on this object through a two-state machine; entering
 * "main" or "play" shows the menu object of that name, and toState only warns on unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMgr : MonoBehaviour {

	private FiniteStateMachine<GameMgr> m_Fsm;
	private Dictionary<string, FSMState<GameMgr>> m_States;

	private MenuMng menu;

	/// <summary>
	/// MenuMng.Start must have built its bank before this first transition shows a menu.
	/// </summary>
	void Start () {
		menu = GetComponent<MenuMng>();
		m_States = new Dictionary<string, FSMState<GameMgr>>{
			{"main", new MainState()},
			{"play", new PlayState()},
		};

		m_Fsm = new FiniteStateMachine<GameMgr>();
		m_Fsm.configure(this, m_States["main"]);
	}
	
	public void toState(string stateName){
		if(m_States.ContainsKey(stateName)){
			m_Fsm.changeState(m_States[stateName]);
		}else{
			Debug.LogWarning("State name not valid");
		}
	}

	private class MainState : FSMState<GameMgr> {
		
		public override void enter(GameMgr entity) {
			entity.menu.ShowMenu("main");
		}
		
		public override void exit(GameMgr entity) {
			
		}
	}
	private class PlayState : FSMState<GameMgr> {
		
		public override void enter(GameMgr entity) {
			entity.menu.ShowMenu("play");
		}
		
		public override void exit(GameMgr entity) {
			
		}
		
	}
}

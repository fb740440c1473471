/*
 * Generic state machine in which changeState calls exit on the old state and then enter on the new
 * one, both with the owner; null on either side is skipped, so changeState(null) leaves no current
 * state.
 */
using UnityEngine;

public abstract class FSMState<T> {
	public abstract void enter(T entity);
	public abstract void exit(T entity);
}

public class FiniteStateMachine<T> {
	private T m_Owner;
	private FSMState<T> m_CurrentState;
	
	public void init(){
		m_CurrentState = null;
	}
	
	/// <summary>
	/// Sets the owner before the first transition, so the initial enter receives it.
	/// </summary>
	public void configure(T owner, FSMState<T> initialState) {
		m_Owner = owner;
		changeState(initialState);
	}

	public void changeState(FSMState<T> newState) {
		if(m_CurrentState != null){
			m_CurrentState.exit(m_Owner);
		}
		m_CurrentState = newState;
		if(m_CurrentState != null){
			m_CurrentState.enter(m_Owner);
		}
	}
	
	public FSMState<T> getState() {
		return m_CurrentState;
	}
}

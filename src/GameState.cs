/*
 * Tracks the current top-level state and, for each state, a sub-step ST with a counter Now.
 * InitState must run before any call that indexes Content.
 */
using UnityEngine;

public class GameState
{
	public int m_State;
	public StateContent[] Content;

	//KID Demo专用,一个state,下面隔出10个子state
	public void InitState(int num)
	{
		Content = new StateContent[num];
		for (int i = 0; i < num; i++)
		{
			Content[i] = new StateContent();
		}
	}

	//return 回来只是说明state相不相同,请自行决定要不要更改
	public bool SetState(int state)
	{
		return SetState(state, -1);
	}

	/// <summary>
	/// Returns false and changes nothing when the state is unchanged. Otherwise a subST other than
	/// -1 is stored on the state being left before m_State switches.
	/// </summary>
	public bool SetState(int state,int subST)
	{
		if (state == m_State)
			return false;
		if (subST != -1)
			Content[m_State].ST = subST;
		m_State = state;
		return true;
	}

	public void ResetGameSoket()
	{
		for (int i = 0; i < Content.Length; i++)
		{
			Content[i].Reset();
		}
	}

	public void ResetPart(int num1, int num2)
	{
		for (int i = num1; i < num2+1; i++)
		{
			Content[i].Reset();
		}
	}

	public class StateContent
	{
		public int ST;
		public int Now;

		public StateContent()
		{

		}

		public void Reset()
		{
			ST = 0;
			Now = 0;
		}

		public void AddST()
		{
			ST++;
			Now = 0;
		}

		public void SetST(int num)
		{
			ST = num;
			Now = 0;
		}
	}
}

using UnityEngine;
using UnityEngine.UI;




	public class BG2 : MonoBehaviour {

		/// <summary>
		/// back ground img slot
		/// </summary>
		public RawImage tBG;

		/// <summary>
		/// black bg info
		/// </summary>
		public RawImage tBlack;

	
		void Start () {
		}

		void Update () {
			
			}

		/// <summary>
		/// Sets the Background.
		/// </summary>
		/// <param name="filename">file name </param>
		
		public void  SetBG(string filename)
		{

			// Shows the slot again even if it was hidden before.
			tBG.texture = ResourceTool.ImgPrefab.loadTexture("Pic/BG/"+filename);  	//來源是grobalsetting 的root 原生是BACKGOUNDMANAGER 
			tBG.gameObject.SetActive(true); 
					
		}

		/// <summary>
		/// Fade the specified val.
		/// </summary>
		/// <param name="val">Value.</param>
		public void Fade(float val)
		{
			//從RawImage的component抓到Color
			Color tmp = tBG.color;
			//只有更改tmp.a
			tmp.a = val;
			//完成之後 再回傳回去update 數值
			tBG.color = tmp;
		}

		/// <summary>
		/// Sets the black alpha.
		/// </summary>
		/// <param name="val">Value.</param>
		public void SetBlackAlpha(float val)
		{
			Color tmp = tBlack.color;
			tmp.a = val;
			tBlack.color = tmp;
		}



}

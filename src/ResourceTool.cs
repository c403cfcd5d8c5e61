/*
 * Loads a prefab by path from Resources and takes the sprite from its Image component, or that
 * sprite's texture. If no prefab exists at the path, both methods log it and return null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 資源讀取工具
/// </summary>
public class ResourceTool {

    /// <summary>
    /// 採用圖片Prefab
    /// </summary>
    public struct ImgPrefab
    {
        static public Sprite loadSprite(string sPath)
        {
            // sPath is relative and has no file extension, so "Icon/A" is loaded as
            // "Prefab/Icon/A" under a Resources folder.
            string sImgPrefabPath = "Prefab/" + sPath;

            Sprite retSp = null;

            Debug.Log("loadTexture   sImgPrefabPath : " + sImgPrefabPath);
            GameObject tGobj = Resources.Load<GameObject>(sImgPrefabPath);
            if (tGobj != null)
            {
                // GetComponent looks only at the prefab's root object, so the Image must be there.
                retSp = tGobj.GetComponent<Image>().sprite;
            }

            Debug.Log("loadTexture   Sprite : " + retSp);
            return retSp;
        }

        static public Texture loadTexture(string sPath)
        {
            string sImgPrefabPath = "Prefab/" + sPath;

            Texture retTex = null;

            Debug.Log("loadTexture   sImgPrefabPath : " + sImgPrefabPath);
            GameObject tGobj = Resources.Load<GameObject>(sImgPrefabPath);

            if (tGobj != null)
            {
                // A sprite's texture is the whole source texture, which can be larger than the
                // sprite's own rectangle.
                retTex = tGobj.GetComponent<Image>().sprite.texture;
            }

            Debug.Log("loadTexture   Texture : " + retTex);

            return retTex;
        }

       
 

    }



}

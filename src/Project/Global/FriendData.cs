/*
 * Holds one friend's ID, nickname, level and profile picture URL, plus a lazily filled profile
 * texture. LoadProfileImage fills the texture from a finished WWW request on first use and reuses
 * it afterwards.
 */
using UnityEngine;

public class FriendData
{
    private string m_ID;
    private int m_Level;
    private string m_NickName;
    private string m_ProfileImgUrl;
    private Texture2D m_ProfileImg;
    /// <summary>
    /// Only stored and returned through profileImg_chk; nothing in this class reads it.
    /// </summary>
    private bool m_ProfileImgChk;

    public FriendData()
    {
        m_ID = string.Empty;
        m_NickName = string.Empty;
        m_ProfileImgUrl = string.Empty;
        m_ProfileImg = null;
        m_ProfileImgChk = false;
        m_Level = 0;
    }

    public bool profileImg_chk
    {
        get { return m_ProfileImgChk; }
        set { m_ProfileImgChk = value; }
    }

    public string ID
    {
        get { return m_ID; }
        set { m_ID = value; }
    }

    public string NickName
    {
        get { return m_NickName; }
        set { m_NickName = value; }
    }

    public string PictureUrl
    {
        get { return m_ProfileImgUrl; }
        set { m_ProfileImgUrl = value; }
    }

    public Texture2D Picture
    {
        get { return m_ProfileImg; }
        set { m_ProfileImg = value; }
    }

    public int Level
    {
        get { return m_Level; }
        set { m_Level = value; }
    }

    public void LoadProfileImage(UITexture imageSprite, WWW www, bool resize)
    {
        if (m_ProfileImg != null)
        {
            if (imageSprite != null)
            {
                imageSprite.mainTexture = m_ProfileImg;
            }
            return;
        }

        m_ProfileImg = www.texture;

        if (imageSprite != null)
        {
            imageSprite.mainTexture = m_ProfileImg;
        }
    }
}

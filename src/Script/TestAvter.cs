/*
 * Puts a chosen texture on an NGUI texture through a private material copy; TestClass separately
 * uploads its byte buffer to a URL with WebClient as multipart/form-data.
 */
using System;
using System.Text;
using UnityEngine;

public class TestAvter : MonoBehaviour
{
    public int se;
    public Texture2D[] Tex;
    public Texture2D Main;

    public UITexture Com;

    // Use this for initialization
    void Start()
    {
        // Instantiate gives this widget its own material copy, so setting _MainTex below leaves
        // the loaded asset unchanged.
        Material mTarMaterial = Instantiate(STTTools.Load("Material/avterMaterial") as Material) as Material;

        Com.material = mTarMaterial;
        Material mRealMaterial = Com.material;

        // se must lie in 0..Tex.Length-1.
        mRealMaterial.SetTexture("_MainTex", Tex[se]);

    }

    // Update is called once per frame
    void Update()
    {
    }
}




public class TestClass
{

    private string mUrl;
    private string mboundary = "------httpost123";

    private byte[] Buffer = new byte[0];

    System.Text.Encoding encoder = System.Text.Encoding.UTF8;



    public TestClass(string Url)
    {
        mUrl = Url;
    }

    public byte[] Send()
    {

        System.Net.WebClient client = new System.Net.WebClient();
        client.Headers.Add("Content-Type", "multipart/form-data;boundary=" + mboundary);
        return client.UploadData(mUrl, Buffer);
    }


    public void ClearData()
    {
        System.Array.Clear(Buffer, 0, Buffer.Length);
    }


}

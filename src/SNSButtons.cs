using UnityEngine;

/**
 * SNS系のボタン押下時の処理を実装したクラス
 */
public class SNSButtons : MonoBehaviour
{
    /** 
     * シーン初期化
     */
    void Awake()
    {
    }
}

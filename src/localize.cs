using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// All getters index a nine-entry array by currentLanguage, so each new text needs all nine entries
/// in the same order as the language codes set in setup.
/// </summary>
[Serializable]
public class localize : MonoBehaviour
{
	[NonSerialized]
	public static int currentLanguage;

	[NonSerialized]
	public static int testLanguage = 5;

	[NonSerialized]
	public static bool isTesting;

	/// <summary>
	/// Any system language not listed falls back to 0, the English entry.
	/// </summary>
	public static void setup()
	{
		currentLanguage = 0;
		if (Application.systemLanguage == SystemLanguage.English)
		{
			currentLanguage = 0;
		}
		else if (Application.systemLanguage == SystemLanguage.French)
		{
			currentLanguage = 1;
		}
		else if (Application.systemLanguage == SystemLanguage.Italian)
		{
			currentLanguage = 2;
		}
		else if (Application.systemLanguage == SystemLanguage.German)
		{
			currentLanguage = 3;
		}
		else if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			currentLanguage = 4;
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese)
		{
			currentLanguage = 5;
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			currentLanguage = 6;
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			currentLanguage = 7;
		}
		else if (Application.systemLanguage == SystemLanguage.Russian)
		{
			currentLanguage = 8;
		}
		// Runs last, so while isTesting is set testLanguage overrides the device language.
		if (localize.isTesting)
		{
			currentLanguage = testLanguage;
		}
	}

	public static string getAdButtonText_1()
	{
		string text = "Unlock the Blue Bird!";
		string text2 = "Débloquer l'Oiseau Bleu!";
		string text3 = "Sblocca l'Uccellino Blu!";
		string text4 = "Entsperre den Blauen Vogel!";
		string text5 = "¡Desbloquea el Pájaro Azul!";
		string text6 = "解锁蓝色小鸟！";
		string text7 = "ブルーバードのロックを解除！";
		string text8 = "블루 버드의 잠금을 해제!";
		string text9 = "Разблокировать Синяя птица!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getAdButtonText_2()
	{
		string text = "Remove ads and upgrade!";
		string text2 = "Enlever les publicités et mettre à jour!";
		string text3 = "Rimuovi la pubblicità ed aggiorna!";
		string text4 = "Werbung entfernen und upgraden!";
		string text5 = "¡Actualiza y elimina la publicidad!";
		string text6 = "移除广告和升级！";
		string text7 = "広告を削除し、アップデートしてください！";
		string text8 = "광고를 제거하고 업그레이드!";
		string text9 = "Убрать рекламу и обновления!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getAdCopy()
	{
		string text = "PREMIUM UPGRADE";
		string text2 = "Mise à niveau Premium";
		string text3 = "Aggiornamento Premium";
		string text4 = "PREMIUM-UPGRADE";
		string text5 = "ACTUALIZAR A PREMIUM";
		string text6 = "高级版升级";
		string text7 = "プレミアムアップグレード";
		string text8 = "프리미엄 업그레이드";
		string text9 = "Премиум обновления";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getLeaderboardTitle()
	{
		string text = "HIGH SCORE";
		string text2 = "score élevé";
		string text3 = "Punteggio più alto";
		string text4 = "High-Score";
		string text5 = "Puntuación más alta";
		string text6 = "高分";
		string text7 = "高得点";
		string text8 = "높은 점수";
		string text9 = "Высокая оценка";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getLeaderboardButtonText()
	{
		string text = "SHARE";
		string text2 = "Soumettez votre score!";
		string text3 = "Invia il tuo punteggio!";
		string text4 = "Senden Sie Ihre Gäste!";
		string text5 = "Envía tu puntuación!";
		string text6 = "提交你的分数！";
		string text7 = "あなたのスコアを送信！";
		string text8 = "당신의 점수를 제출!";
		string text9 = "доля";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getWorldRecord()
	{
		string text = "WORLD RECORD";
		string text2 = "Record du monde";
		string text3 = "Record mondiale";
		string text4 = "Weltrekord";
		string text5 = "Récord mundial";
		string text6 = "世界纪录";
		string text7 = "世界記録";
		string text8 = "세계 기록";
		string text9 = "Мировой рекорд";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	/// <summary>
	/// A price set by IAPController wins over the built-in per-language fallback.
	/// </summary>
	public static string getPremiumPrice()
	{
		string text = "$0.99";
		string text2 = "0,89 €";
		string text3 = "0,89 €";
		string text4 = "0,89 €";
		string text5 = "$13.00";
		string text6 = "CN¥6.00";
		string text7 = "JP¥100";
		string text8 = "$0.99";
		string text9 = "33 р.";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		string text10;
		if (IAPController.serverPriceSet)
		{
			text10 = IAPController.serverPrice;
		}
		else
		{
			text10 = array[currentLanguage];
		}
		return text10;
	}

	public static string getShareText()
	{
		string text = ":-) Can You Beat My Score? Flappy is Back in 3D! Play Now! http://download.example/game";
		string text2 = "Obtenez Flappy 3D gratuitement: http://download.example/game";
		string text3 = "Ottenere Flappy 3D gratis: http://download.example/game";
		string text4 = "Holen Sie sich kostenlos Flappy 3D: http://download.example/game";
		string text5 = "Obtenga Flappy 3D gratis: http://download.example/game";
		string text6 = "找飞扬的3D免费：http://download.example/game";
		string text7 = "無料でゆるい3Dを取得します。http://download.example/game";
		string text8 = "무료 Flappy 3D를 얻을 : http://download.example/game";
		string text9 = "Получить Flappy 3D бесплатно: http://download.example/game";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getShareTitle()
	{
		string text = "Share your score";
		string text2 = "Partagez votre score";
		string text3 = "Condividi il tuo punteggio";
		string text4 = "Sagen Sie Ihre Gäste";
		string text5 = "Comparte tu puntuación";
		string text6 = "分享你的分数";
		string text7 = "あなたのスコアを共有";
		string text8 = "점수를 공유";
		string text9 = "Поделитесь своим счетом";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getNewHighScore()
	{
		string text = "New High Score!";
		string text2 = "Nouveau score élevé!";
		string text3 = "Nuovo punteggio più alto!";
		string text4 = "Neuer High-Score!";
		string text5 = "Puntuación más alta!";
		string text6 = "得分新高！";
		string text7 = "新しいハイスコア！";
		string text8 = "새로운 높은 점수를!";
		string text9 = "Новая высокая оценка!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getPipesText()
	{
		string text = "pipes";
		string text2 = "tuyaux";
		string text3 = "tubi";
		string text4 = "rohre";
		string text5 = "tubería";
		string text6 = "管道";
		string text7 = "パイプ";
		string text8 = "파이프";
		string text9 = "трубы";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getShare()
	{
		string text = "Share";
		string text2 = "Partager le succès";
		string text3 = "Condividi il risultato";
		string text4 = "Teile einen Erfolg";
		string text5 = "Compartir logro";
		string text6 = "共享";
		string text7 = "達成項目の共有 (実績の共有)";
		string text8 = "도전 과제 공유";
		string text9 = "Отправить достижение";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getSkipText()
	{
		string text = "TRY AGAIN";
		string text2 = "Rejouer";
		string text3 = "Riprova";
		string text4 = "Wiederholen";
		string text5 = "Volver a jugar";
		string text6 = "重播";
		string text7 = "リプレイ";
		string text8 = "리플레이";
		string text9 = "Повтор";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getStoreText()
	{
		string text = "Buy lives to continue!";
		string text2 = "Acheter vit à continuer!";
		string text3 = "Compra vive per continuare!";
		string text4 = "Kaufen lebt, um fortzufahren!";
		string text5 = "Comprar vive para continuar!";
		string text6 = "购买生活继续！";
		string text7 = "継続して生活を買う！";
		string text8 = "구매 계속 살고있다!";
		string text9 = "Купить живет продолжать!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getContinue()
	{
		string text = "Tap to continue";
		string text2 = "Appuyez sur pour continuer";
		string text3 = "Toccare per continuare";
		string text4 = "Tippen Sie, um fortzufahren";
		string text5 = "Pulse para continuar";
		string text6 = "点击继续";
		string text7 = "継続してタップ";
		string text8 = "계속 누릅니다";
		string text9 = "Нажмите, чтобы продолжить";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string continueFree()
	{
		string text = "Earn free hearts";
		string text2 = "Coeurs libres";
		string text3 = "Cuore libero";
		string text4 = "Kostenlose Herzen";
		string text5 = "Corazones gratis";
		string text6 = "赢取免费心";
		string text7 = "自由な心を稼ぐ";
		string text8 = "무료 마음을 버";
		string text9 = "Бесплатные сердца";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string buyLives()
	{
		string text = "Get Hearts";
		string text2 = "Obtenez coeurs";
		string text3 = "Acquista cuori";
		string text4 = "Holen Herzen";
		string text5 = "Obtenga corazones";
		string text6 = "获取心灵";
		string text7 = "心をゲットする";
		string text8 = "마음을 얻을";
		string text9 = "Получить сердца";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string cancel()
	{
		string text = "Cancel";
		string text2 = "Annuler";
		string text3 = "Annulla";
		string text4 = "Abbrechen";
		string text5 = "Cancelar";
		string text6 = "取消";
		string text7 = "キャンセル";
		string text8 = "취소";
		string text9 = "Отменить";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getLoveText()
	{
		string text = "How much to you love Flappy 3D?";
		string text2 = "Combien vous aimez Flappy 3D?";
		string text3 = "Quanto ami Flappy 3D?";
		string text4 = "Wie viel Sie Flappy 3D lieben?";
		string text5 = "¿Cuánto hay que amas Flappy 3D?";
		string text6 = "你有多爱飞扬的3D？";
		string text7 = "あなたがゆるい3Dを愛するかどの位か？";
		string text8 = "당신이 Flappy 3D를 얼마나 사랑하는지에?";
		string text9 = "Сколько вы любите Flappy 3D?";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getRateText()
	{
		string text = "RATE IT!";
		string text2 = "Notez-le!";
		string text3 = "Vota questa foto!";
		string text4 = "Bewerten!";
		string text5 = "Valore!";
		string text6 = "评价它！";
		string text7 = "それを評価する！";
		string text8 = "평가하기!";
		string text9 = "Оцените!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getHeartRequired()
	{
		string text = "One heart required!";
		string text2 = "Un cœur nécessaire!";
		string text3 = "Un cuore richiesto!";
		string text4 = "Ein Herz erforderlich!";
		string text5 = "Un corazón requiere!";
		string text6 = "一个心脏需要！";
		string text7 = "一つの心が必要に！";
		string text8 = "하나의 마음이 필요합니다!";
		string text9 = "Одно сердце требуется!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	public static string getHeartsRequired()
	{
		string text = "hearts required!";
		string text2 = "coeurs requis!";
		string text3 = "cuori richiesto!";
		string text4 = "herzen erforderlich!";
		string text5 = "corazones necesario!";
		string text6 = "心中所需！";
		string text7 = "心に必要！";
		string text8 = "마음이 필요!";
		string text9 = "сердца требуется!";
		string[] array = new string[]
		{
			text,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			text9
		};
		return array[currentLanguage];
	}

	/// <summary>
	/// These read IAPController arrays directly, so they need at least four entries there before
	/// being called.
	/// </summary>
	public static string heartPack1Desc()
	{
		return IAPController.lifePackTitles[0];
	}

	public static string heartPack2Desc()
	{
		return IAPController.lifePackTitles[1];
	}

	public static string heartPack3Desc()
	{
		return IAPController.lifePackTitles[2];
	}

	public static string heartPack4Desc()
	{
		return IAPController.lifePackTitles[3];
	}

	public static string heartPack1Cost()
	{
		return IAPController.lifePackCurrencies[0];
	}

	public static string heartPack2Cost()
	{
		return IAPController.lifePackCurrencies[1];
	}

	public static string heartPack3Cost()
	{
		return IAPController.lifePackCurrencies[2];
	}

	public static string heartPack4Cost()
	{
		return IAPController.lifePackCurrencies[3];
	}
}

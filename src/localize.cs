/*
 * Picks a language index from the device's system language in setup and serves UI strings by that
 * index. Each text getter builds a nine-entry array in the order English, French, Italian, German,
 * Spanish, Chinese, Japanese, Korean, Russian, matching the indices setup assigns, and returns the
 * entry at currentLanguage. Until setup runs, currentLanguage is 0, giving the English entries.
 * The price getter prefers a price from IAPController, and the heart-pack getters read
 * IAPController's arrays by fixed position.
 */
using System;
using UnityEngine;

[Serializable]
public class localize : MonoBehaviour
{
	[NonSerialized]
	public static int currentLanguage;

	/// <summary>
	/// Used only when isTesting is true; 5 selects the Chinese entries.
	/// </summary>
	[NonSerialized]
	public static int testLanguage = 5;

	/// <summary>
	/// When true, setup discards the detected language in favor of testLanguage.
	/// </summary>
	[NonSerialized]
	public static bool isTesting;

	/// <summary>
	/// Compares Application.systemLanguage against nine languages in turn, and the first match sets
	/// the index; for example, SystemLanguage.Korean gives 7.
	/// </summary>
	public static void setup()
	{
		// Starting at 0 means any language not listed below, such as Portuguese, gets the English
		// entries.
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
		// Checked after detection, so the test language overrides whatever the device reports.
		if (localize.isTesting)
		{
			currentLanguage = testLanguage;
		}
	}

	public static string getAdButtonText_1()
	{
		// The array is rebuilt on every call. Its entry order must stay aligned with the indices
		// in setup, so adding a language means extending setup and every array together.
		string[] texts = new string[]
		{
			"Unlock the Blue Bird!",
			"Débloquer l'Oiseau Bleu!",
			"Sblocca l'Uccellino Blu!",
			"Entsperre den Blauen Vogel!",
			"¡Desbloquea el Pájaro Azul!",
			"解锁蓝色小鸟！",
			"ブルーバードのロックを解除！",
			"블루 버드의 잠금을 해제!",
			"Разблокировать Синяя птица!"
		};
		// currentLanguage must lie in 0 to 8; a value such as 9 would throw
		// IndexOutOfRangeException here and in every other text getter.
		return texts[currentLanguage];
	}

	public static string getAdButtonText_2()
	{
		string[] texts = new string[]
		{
			"Remove ads and upgrade!",
			"Enlever les publicités et mettre à jour!",
			"Rimuovi la pubblicità ed aggiorna!",
			"Werbung entfernen und upgraden!",
			"¡Actualiza y elimina la publicidad!",
			"移除广告和升级！",
			"広告を削除し、アップデートしてください！",
			"광고를 제거하고 업그레이드!",
			"Убрать рекламу и обновления!"
		};
		return texts[currentLanguage];
	}

	public static string getAdCopy()
	{
		string[] texts = new string[]
		{
			"PREMIUM UPGRADE",
			"Mise à niveau Premium",
			"Aggiornamento Premium",
			"PREMIUM-UPGRADE",
			"ACTUALIZAR A PREMIUM",
			"高级版升级",
			"プレミアムアップグレード",
			"프리미엄 업그레이드",
			"Премиум обновления"
		};
		return texts[currentLanguage];
	}

	public static string getLeaderboardTitle()
	{
		string[] texts = new string[]
		{
			"HIGH SCORE",
			"score élevé",
			"Punteggio più alto",
			"High-Score",
			"Puntuación más alta",
			"高分",
			"高得点",
			"높은 점수",
			"Высокая оценка"
		};
		return texts[currentLanguage];
	}

	public static string getLeaderboardButtonText()
	{
		string[] texts = new string[]
		{
			"SHARE",
			"Soumettez votre score!",
			"Invia il tuo punteggio!",
			"Senden Sie Ihre Gäste!",
			"Envía tu puntuación!",
			"提交你的分数！",
			"あなたのスコアを送信！",
			"당신의 점수를 제출!",
			"доля"
		};
		return texts[currentLanguage];
	}

	public static string getWorldRecord()
	{
		string[] texts = new string[]
		{
			"WORLD RECORD",
			"Record du monde",
			"Record mondiale",
			"Weltrekord",
			"Récord mundial",
			"世界纪录",
			"世界記録",
			"세계 기록",
			"Мировой рекорд"
		};
		return texts[currentLanguage];
	}

	public static string getPremiumPrice()
	{
		// These fixed strings are a fallback, returned only while IAPController.serverPriceSet is
		// false.
		string[] texts = new string[]
		{
			"$0.99",
			"0,89 €",
			"0,89 €",
			"0,89 €",
			"$13.00",
			"CN¥6.00",
			"JP¥100",
			"$0.99",
			"33 р."
		};
		// Once a server price is set it is used for every language, so the displayed price no
		// longer depends on currentLanguage.
		if (IAPController.serverPriceSet)
		{
			return IAPController.serverPrice;
		}
		return texts[currentLanguage];
	}

	public static string getShareText()
	{
		// Each entry is a complete message returned as is; no score is inserted here.
		string[] texts = new string[]
		{
			":-) Can You Beat My Score? Flappy is Back in 3D! Play Now! http://download.example/game",
			"Obtenez Flappy 3D gratuitement: http://download.example/game",
			"Ottenere Flappy 3D gratis: http://download.example/game",
			"Holen Sie sich kostenlos Flappy 3D: http://download.example/game",
			"Obtenga Flappy 3D gratis: http://download.example/game",
			"找飞扬的3D免费：http://download.example/game",
			"無料でゆるい3Dを取得します。http://download.example/game",
			"무료 Flappy 3D를 얻을 : http://download.example/game",
			"Получить Flappy 3D бесплатно: http://download.example/game"
		};
		return texts[currentLanguage];
	}

	public static string getShareTitle()
	{
		string[] texts = new string[]
		{
			"Share your score",
			"Partagez votre score",
			"Condividi il tuo punteggio",
			"Sagen Sie Ihre Gäste",
			"Comparte tu puntuación",
			"分享你的分数",
			"あなたのスコアを共有",
			"점수를 공유",
			"Поделитесь своим счетом"
		};
		return texts[currentLanguage];
	}

	public static string getNewHighScore()
	{
		string[] texts = new string[]
		{
			"New High Score!",
			"Nouveau score élevé!",
			"Nuovo punteggio più alto!",
			"Neuer High-Score!",
			"Puntuación más alta!",
			"得分新高！",
			"新しいハイスコア！",
			"새로운 높은 점수를!",
			"Новая высокая оценка!"
		};
		return texts[currentLanguage];
	}

	public static string getPipesText()
	{
		string[] texts = new string[]
		{
			"pipes",
			"tuyaux",
			"tubi",
			"rohre",
			"tubería",
			"管道",
			"パイプ",
			"파이프",
			"трубы"
		};
		return texts[currentLanguage];
	}

	public static string getShare()
	{
		string[] texts = new string[]
		{
			"Share",
			"Partager le succès",
			"Condividi il risultato",
			"Teile einen Erfolg",
			"Compartir logro",
			"共享",
			"達成項目の共有 (実績の共有)",
			"도전 과제 공유",
			"Отправить достижение"
		};
		return texts[currentLanguage];
	}

	public static string getSkipText()
	{
		string[] texts = new string[]
		{
			"TRY AGAIN",
			"Rejouer",
			"Riprova",
			"Wiederholen",
			"Volver a jugar",
			"重播",
			"リプレイ",
			"리플레이",
			"Повтор"
		};
		return texts[currentLanguage];
	}

	public static string getStoreText()
	{
		string[] texts = new string[]
		{
			"Buy lives to continue!",
			"Acheter vit à continuer!",
			"Compra vive per continuare!",
			"Kaufen lebt, um fortzufahren!",
			"Comprar vive para continuar!",
			"购买生活继续！",
			"継続して生活を買う！",
			"구매 계속 살고있다!",
			"Купить живет продолжать!"
		};
		return texts[currentLanguage];
	}

	public static string getContinue()
	{
		string[] texts = new string[]
		{
			"Tap to continue",
			"Appuyez sur pour continuer",
			"Toccare per continuare",
			"Tippen Sie, um fortzufahren",
			"Pulse para continuar",
			"点击继续",
			"継続してタップ",
			"계속 누릅니다",
			"Нажмите, чтобы продолжить"
		};
		return texts[currentLanguage];
	}

	public static string continueFree()
	{
		string[] texts = new string[]
		{
			"Earn free hearts",
			"Coeurs libres",
			"Cuore libero",
			"Kostenlose Herzen",
			"Corazones gratis",
			"赢取免费心",
			"自由な心を稼ぐ",
			"무료 마음을 버",
			"Бесплатные сердца"
		};
		return texts[currentLanguage];
	}

	public static string buyLives()
	{
		string[] texts = new string[]
		{
			"Get Hearts",
			"Obtenez coeurs",
			"Acquista cuori",
			"Holen Herzen",
			"Obtenga corazones",
			"获取心灵",
			"心をゲットする",
			"마음을 얻을",
			"Получить сердца"
		};
		return texts[currentLanguage];
	}

	public static string cancel()
	{
		string[] texts = new string[]
		{
			"Cancel",
			"Annuler",
			"Annulla",
			"Abbrechen",
			"Cancelar",
			"取消",
			"キャンセル",
			"취소",
			"Отменить"
		};
		return texts[currentLanguage];
	}

	public static string getLoveText()
	{
		string[] texts = new string[]
		{
			"How much to you love Flappy 3D?",
			"Combien vous aimez Flappy 3D?",
			"Quanto ami Flappy 3D?",
			"Wie viel Sie Flappy 3D lieben?",
			"¿Cuánto hay que amas Flappy 3D?",
			"你有多爱飞扬的3D？",
			"あなたがゆるい3Dを愛するかどの位か？",
			"당신이 Flappy 3D를 얼마나 사랑하는지에?",
			"Сколько вы любите Flappy 3D?"
		};
		return texts[currentLanguage];
	}

	public static string getRateText()
	{
		string[] texts = new string[]
		{
			"RATE IT!",
			"Notez-le!",
			"Vota questa foto!",
			"Bewerten!",
			"Valore!",
			"评价它！",
			"それを評価する！",
			"평가하기!",
			"Оцените!"
		};
		return texts[currentLanguage];
	}

	public static string getHeartRequired()
	{
		string[] texts = new string[]
		{
			"One heart required!",
			"Un cœur nécessaire!",
			"Un cuore richiesto!",
			"Ein Herz erforderlich!",
			"Un corazón requiere!",
			"一个心脏需要！",
			"一つの心が必要に！",
			"하나의 마음이 필요합니다!",
			"Одно сердце требуется!"
		};
		return texts[currentLanguage];
	}

	public static string getHeartsRequired()
	{
		// Unlike getHeartRequired, these entries carry no number of hearts, so any count has to
		// come from the caller.
		string[] texts = new string[]
		{
			"hearts required!",
			"coeurs requis!",
			"cuori richiesto!",
			"herzen erforderlich!",
			"corazones necesario!",
			"心中所需！",
			"心に必要！",
			"마음이 필요!",
			"сердца требуется!"
		};
		return texts[currentLanguage];
	}

	/// <summary>
	/// Pack descriptions come straight from IAPController.lifePackTitles, position 0 for pack 1
	/// through position 3 for pack 4, and do not depend on currentLanguage.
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

	/// <summary>
	/// Costs likewise come from IAPController.lifePackCurrencies by the same positions, with no
	/// fallback table like the one in getPremiumPrice.
	/// </summary>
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

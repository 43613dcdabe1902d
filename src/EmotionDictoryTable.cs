//Emotion表
public class EmotionDictoryTable{
}

//emotionstate状态表
public class EmotionState {
}

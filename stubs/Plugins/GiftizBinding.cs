// Stand-in for the Giftiz rewards SDK's binding: the rewards service is not rebuilt; each call prints one
// line saying what the service was told. The button state is what the service last reported.
using System;

public static class GiftizBinding
{
    public enum GiftizButtonState { Giftiz, NoAlert, NewBadge, NewMessage }

    public static GiftizButtonState giftizButtonState = GiftizButtonState.Giftiz;

    public static void missionComplete() => Console.WriteLine("[Giftiz] mission complete");

    public static void buttonClicked() => Console.WriteLine("[Giftiz] button clicked");
}

/* Stand-in for a miner core, built as the GPU core (gminer-core) and as xmrig. It joins no pool:
 * for 50 ms of each second per device it hashes nonces with 64-bit FNV-1a, counts a share for each
 * hash under the target, and serves what it measured as JSON over HTTP on --api-host/--http-host
 * and --api-port/--http-port. The GPU core takes its devices' bus ids from nvidia-smi. */
#include <arpa/inet.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/select.h>
#include <sys/time.h>
#include <unistd.h>

#define MAX_DEVICES 16

static double now(void) { struct timeval t; gettimeofday(&t, 0); return t.tv_sec + t.tv_usec / 1e6; }

static const char *option(int argc, char **argv, const char *name, const char *fallback)
{
    size_t n = strlen(name);
    for (int i = 1; i < argc; i++)
        if (!strncmp(argv[i], name, n)) {
            if (argv[i][n] == '=') return argv[i] + n + 1;
            if (!argv[i][n] && i + 1 < argc) return argv[i + 1];
        }
    return fallback;
}

int main(int argc, char **argv)
{
    int xmrig = strstr(argv[0], "xmrig") != NULL;
    const char *host = option(argc, argv, xmrig ? "--http-host" : "--api-host", "127.0.0.1");
    int port = atoi(option(argc, argv, xmrig ? "--http-port" : "--api-port", "22333"));
    const char *user = option(argc, argv, "-u", "");
    printf("pool %s, user %s, password %s\n", option(argc, argv, "-o", ""), user, option(argc, argv, "-p", ""));
    fflush(stdout);

    int bus[MAX_DEVICES], devices = 0;
    char line[256];
    FILE *smi = xmrig ? NULL : popen("nvidia-smi --query-gpu=pci.bus --format=csv,noheader", "r");
    while (smi && devices < MAX_DEVICES && fgets(line, sizeof line, smi)) bus[devices++] = (int)strtol(line, NULL, 16);
    if (smi) pclose(smi);
    if (!devices) bus[devices++] = 0;

    int server = socket(AF_INET, SOCK_STREAM, 0), yes = 1;
    struct sockaddr_in addr = { .sin_family = AF_INET, .sin_port = htons(port) };
    inet_pton(AF_INET, host, &addr.sin_addr);
    setsockopt(server, SOL_SOCKET, SO_REUSEADDR, &yes, sizeof yes);
    if (bind(server, (struct sockaddr *)&addr, sizeof addr) || listen(server, 8)) { perror("bind"); return 1; }

    uint64_t nonce = 0, seed = 1469598103934665603ULL, target = UINT64_MAX / 400000000;
    for (const char *c = user; *c; c++) seed = (seed ^ (uint8_t)*c) * 1099511628211ULL;
    double rate[MAX_DEVICES] = { 0 };
    long shares[MAX_DEVICES] = { 0 };
    for (;;) {
        double start = now();
        for (int d = 0; d < devices; d++) {
            double begin = now();
            long hashes = 0;
            do {
                for (int k = 0; k < 4096; k++, hashes++) {
                    uint64_t h = seed, v = nonce++;
                    for (int b = 0; b < 8; b++, v >>= 8) h = (h ^ (v & 0xff)) * 1099511628211ULL;
                    if (h < target) shares[d]++;
                }
            } while (now() - begin < 0.05);
            rate[d] = hashes / (now() - begin);
        }
        double wait = 1 - (now() - start);
        struct timeval timeout = { 0, wait > 0 ? (long)(wait * 1e6) : 0 };
        fd_set ready;
        FD_ZERO(&ready);
        FD_SET(server, &ready);
        if (select(server + 1, &ready, NULL, NULL, &timeout) <= 0) continue;
        int client = accept(server, NULL, NULL);
        read(client, line, sizeof line);
        double total = 0;
        long good = 0;
        char body[4096], *p = body;
        p += sprintf(p, "{\"devices\":[");
        for (int d = 0; d < devices; d++) {
            total += rate[d];
            good += shares[d];
            p += sprintf(p, "%s{\"bus\":%d,\"hashrate\":%.2f,\"accepted\":%ld,\"rejected\":0}", d ? "," : "", bus[d], rate[d] / 1e6, shares[d]);
        }
        sprintf(p, "],\"hashrate\":{\"total\":[%.1f]},\"results\":{\"shares_good\":%ld,\"shares_total\":%ld}}", total, good, good);
        dprintf(client, "HTTP/1.0 200 OK\r\nContent-Type: application/json\r\nContent-Length: %zu\r\n\r\n%s", strlen(body), body);
        close(client);
    }
}

"""Stand-ins for the web services that the library calls, served on loopback for the tests and
the S3 Explorer sample; moto does their work.

- S3 and SimpleDB: moto's server on one port (first argument, default 5010). S3 lists ten keys
  a page (the service lists up to 1000), so that a few keys take several pages.
- EC2: a plain stand-in on its own port (second argument, default 5011), moto's EC2 backend
  alone. Its instances run on this machine: their public DNS name is this machine's host name,
  and it starts with one running instance, this machine.

Both answer each call after 5 ms, as a service across a network would.
"""
import os
import socket
import sys
import time

from moto.ec2.models.instances import Instance
from moto.moto_server.threaded_moto_server import ThreadedMotoServer
from moto.moto_server.werkzeug_app import DomainDispatcherApplication, create_backend_app
from werkzeug.serving import WSGIRequestHandler, run_simple

Instance.public_dns_name = property(lambda instance: socket.gethostname())
infer_service = DomainDispatcherApplication.infer_service_region_host


def infer_s3_first(dispatcher, environ, path):
    """An "AWS key:signature" header is an S3 call (None: moto's default, S3), even when the
    signature holds four slashes and would pass for a SigV4 credential scope."""
    if environ.get("HTTP_AUTHORIZATION", "").startswith("AWS "):
        return None
    return infer_service(dispatcher, environ, path)


DomainDispatcherApplication.infer_service_region_host = infer_s3_first
os.environ["MOTO_S3_DEFAULT_MAX_KEYS"] = "10"
run_wsgi = WSGIRequestHandler.run_wsgi


def run_wsgi_after_latency(handler):
    """Answers after 5 ms. Mono's client, answered and closed at once, at times reports a
    request that it has written as failed ("Error writing headers")."""
    time.sleep(0.005)
    run_wsgi(handler)


WSGIRequestHandler.run_wsgi = run_wsgi_after_latency

if __name__ == "__main__":
    s3_port = int(sys.argv[1]) if len(sys.argv) > 1 else 5010
    ec2_port = int(sys.argv[2]) if len(sys.argv) > 2 else 5011
    ThreadedMotoServer("127.0.0.1", s3_port, verbose=False).start()
    ec2 = create_backend_app("ec2")
    # This machine, running from the start.
    ec2.test_client().post("/", data={"Action": "RunInstances", "ImageId": "ami-12c6146b",
                                      "MinCount": "1", "MaxCount": "1"})
    run_simple("127.0.0.1", ec2_port, ec2, threaded=True)
